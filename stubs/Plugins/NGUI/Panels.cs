// Stands in for NGUI's layout parts (UIPanel, UIRoot, UICamera, UIAnchor, UIGrid, UIScrollView, UICenterOnChild, SpringPanel).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	/// <summary>
	/// Clipping area in the panel's space: centre x, y, then width, height.
	/// </summary>
	public Vector4 clipRange = Vector4.zero;
	float mAlpha = 1f;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

	public Transform cachedTransform { get { return transform; } }
}

/// <summary>
/// Scales the interface so that manualHeight virtual pixels fill the screen height (the camera sees 2 units).
/// </summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 768;

	void Awake() { Update(); }

	void Update()
	{
		float s = 2f / manualHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}

/// <summary>
/// The interface camera. It casts no rays: the host or a test sends OnClick, OnPress, OnDrag and the like to the objects.
/// Keys go to the selected object: the arrows as OnKey, Return as OnClick.
/// </summary>
public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static List<UICamera> list = new List<UICamera>();
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	public static MouseOrTouch currentTouch = new MouseOrTouch();
	public static Vector2 lastTouchPosition = Vector2.zero;
	static GameObject mSelected;

	/// <summary>
	/// The object with keyboard focus; a change sends OnSelect(false) to the old one and OnSelect(true) to the new one.
	/// </summary>
	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			if (mSelected != null) mSelected.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSelected = value;
			if (value != null) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Update()
	{
		if (list.Count == 0 || list[0] != this || selectedObject == null) return;
		for (KeyCode k = KeyCode.UpArrow; k <= KeyCode.LeftArrow; k++)
			if (Input.GetKeyDown(k))
			{
				currentScheme = ControlScheme.Controller;
				selectedObject.SendMessage("OnKey", k, SendMessageOptions.DontRequireReceiver);
			}
		if (Input.GetKeyDown(KeyCode.Return)) selectedObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Keeps the object on the centre of its container (of its widget if it has one), moved by relativePixelOffset.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public GameObject container;
	public Vector2 relativePixelOffset = Vector2.zero;

	void Update()
	{
		if (container == null) return;
		UIWidget w = container.GetComponent<UIWidget>();
		if (w != null)
		{
			Vector3[] c = w.worldCorners;
			transform.position = (c[0] + c[2]) * 0.5f;
		}
		else transform.position = container.transform.position;
		transform.localPosition += new Vector3(relativePixelOffset.x, relativePixelOffset.y, 0f);
	}
}

/// <summary>
/// Lays its active children out in cells, row after row (or column after column), maxPerLine to a line (0: one line).
/// </summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = true;

	public void Reposition()
	{
		int x = 0;
		int y = 0;
		foreach (Transform t in transform)
		{
			if (hideInactive && !t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
}

/// <summary>
/// Scrolls the content of its panel: a drag moves the panel while its clip area stays in place.
/// </summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragFinished;
	public Vector3 currentMomentum = Vector3.zero;
	UIPanel mPanel;
	Vector3 mStartPosition;
	Vector4 mStartClip;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
			{
				mPanel = GetComponent<UIPanel>();
				if (mPanel != null)
				{
					mStartPosition = mPanel.cachedTransform.localPosition;
					mStartClip = mPanel.clipRange;
				}
			}
			return mPanel;
		}
	}

	void Awake() { mPanel = panel; }

	public void MoveRelative(Vector3 relative)
	{
		if (panel == null) return;
		panel.cachedTransform.localPosition += relative;
		Vector4 clip = panel.clipRange;
		clip.x -= relative.x;
		clip.y -= relative.y;
		panel.clipRange = clip;
	}

	/// <summary>
	/// Back to where the content started.
	/// </summary>
	public void ResetPosition()
	{
		if (panel == null) return;
		currentMomentum = Vector3.zero;
		panel.cachedTransform.localPosition = mStartPosition;
		panel.clipRange = mStartClip;
	}

	void OnDrag(Vector2 delta)
	{
		currentMomentum = new Vector3(movement == Movement.Vertical ? 0f : delta.x, movement == Movement.Horizontal ? 0f : delta.y, 0f);
		MoveRelative(currentMomentum);
	}

	void OnPress(bool pressed)
	{
		if (!pressed && onDragFinished != null) onDragFinished();
	}
}

/// <summary>
/// Scrolls the scroll view above it so that a child sits on the centre of the clip area.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (target == null || sv == null || sv.panel == null) return;
		Transform pt = sv.panel.cachedTransform;
		Vector4 clip = sv.panel.clipRange;
		Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
		offset.z = 0f;
		sv.MoveRelative(-offset);
	}
}
