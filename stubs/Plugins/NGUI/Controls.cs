// Stands in for NGUI's controls (UIButton, UIButtonKeys, UIProgressBar, UISlider, UIScrollBar, UIToggle, UIInput) and EventDelegate.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
}

/// <summary>
/// A call kept for an event: a method of a MonoBehaviour by name (no parameters) or a plain callback.
/// Target and name are serialized, so a copy of a prefab calls its own copy of the target.
/// </summary>
[Serializable]
public class EventDelegate
{
	MonoBehaviour mTarget;
	string mMethodName;
	[NonSerialized] Action mCall;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool Execute()
	{
		if (mMethodName != null)
		{
			if (mTarget == null) return false;
			for (Type t = mTarget.GetType(); mCall == null && t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) mCall = (Action)Delegate.CreateDelegate(typeof(Action), mTarget, m);
			}
		}
		if (mCall == null) return false;
		mCall();
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray())
			if (d != null) d.Execute();
	}
}

public class UIButton : UIWidgetContainer
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mEnabled = true;

	/// <summary>
	/// A disabled button turns its collider off and ignores clicks.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIButtonKeys : MonoBehaviour
{
	public bool startsSelected = false;
	public UIButtonKeys selectOnUp;
	public UIButtonKeys selectOnDown;
	public UIButtonKeys selectOnLeft;
	public UIButtonKeys selectOnRight;

	void Start()
	{
		if (startsSelected && UICamera.selectedObject == null)
			UICamera.selectedObject = gameObject;
	}

	/// <summary>
	/// The arrows move the selection to the linked control.
	/// </summary>
	void OnKey(KeyCode key)
	{
		UIButtonKeys next = key == KeyCode.UpArrow ? selectOnUp : key == KeyCode.DownArrow ? selectOnDown : key == KeyCode.LeftArrow ? selectOnLeft : key == KeyCode.RightArrow ? selectOnRight : null;
		if (enabled && next != null) UICamera.selectedObject = next.gameObject;
	}
}

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
	public delegate void OnDragFinished();

	/// <summary>
	/// The bar whose onChange is being run.
	/// </summary>
	public static UIProgressBar current;

	public FillDirection fillDirection = FillDirection.LeftToRight;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;
	float mValue = 1f;
	float mAlpha = 1f;

	/// <summary>
	/// 0..1, snapped to the steps when there are any; a change runs onChange.
	/// </summary>
	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			if (before == this.value || current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>
	/// Alpha of the bar's widgets.
	/// </summary>
	public float alpha
	{
		get { return mAlpha; }
		set
		{
			mAlpha = value;
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>()) w.alpha = value;
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
}

public class UIToggle : UIWidgetContainer
{
	static List<UIToggle> list = new List<UIToggle>();

	/// <summary>
	/// The toggle whose onChange is being run.
	/// </summary>
	public static UIToggle current;

	/// <summary>
	/// Toggles of the same group other than 0 are exclusive.
	/// </summary>
	public int group = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			if (value && group != 0)
				foreach (UIToggle t in list.ToArray())
					if (t != this && t.group == group) t.value = false;
			mIsActive = value;
			UIToggle before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}

	public bool isChecked { get { return value; } set { this.value = value; } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void OnClick()
	{
		if (enabled && (group == 0 || !value)) value = !value;
	}
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}
