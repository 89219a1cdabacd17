using UnityEngine;

/// <summary>
/// EventForward sends events through it to target
/// </summary>
public class EventForward : MonoBehaviour {
    	/// <summary>
	/// Object to receive events.
	/// </summary>
	
	public GameObject target;

	/// <summary>
	/// Whether the OnHover event should be passed through.
	/// </summary>

	public bool onHover;

	/// <summary>
	/// Whether the OnPress event should be passed through.
	/// </summary>

	public bool onPress;

	/// <summary>
	/// Whether the OnClick event should be passed through.
	/// </summary>

	public bool onClick;

	/// <summary>
	/// Whether the OnDoubleClick event should be passed through.
	/// </summary>

	public bool onDoubleClick;

	/// <summary>
	/// Whether the OnSelect event should be passed through.
	/// </summary>

	public bool onSelect;

	/// <summary>
	/// Whether the OnDrag event should be passed through.
	/// </summary>

	public bool onDrag;
	
	/// <summary>
	/// Whether the OnDragEnd event should be passed through.
	/// </summary>

	public bool onDragEnd;

	/// <summary>
	/// Whether the OnDrop event should be passed through.
	/// </summary>

	public bool onDrop;

	/// <summary>
	/// Whether the OnInput event should be passed through.
	/// </summary>

	public bool onInput;

	/// <summary>
	/// Whether the OnSubmit event should be passed through.
	/// </summary>

	public bool onSubmit;

	/// <summary>
	/// Whether the OnScroll event should be passed through.
	/// </summary>

	public bool onScroll;

	/// <summary>
	/// Methods to call on the target for each event
	/// </summary>

	public string onHoverForward = "OnHover";
	public string onPressForward = "OnPress";
	public string onClickForward = "OnClick";
	public string onDoubleClickForward = "OnDoubleClick";
	public string onSelectForward = "OnSelect";
	public string onDragForward = "OnDrag";
	public string onDragEndForward = "OnDragEnd";
	public string onDropForward = "OnDrop";
	public string onInputForward = "OnInput";
	public string onSubmitForward = "OnSubmit";
	public string onScrollForward = "OnScroll";

	/// <summary>
	/// Called by NGUI when the mouse hovers over the collider.
	/// </summary>

	void OnHover (bool isOver) { if (onHover && target != null) target.SendMessage(onHoverForward, isOver, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI on touch or click events.
	/// </summary>

	void OnPress (bool pressed) { if (onPress && target != null) target.SendMessage(onPressForward, pressed, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI on click events.
	/// </summary>

	void OnClick () { if (onClick && target != null) target.SendMessage(onClickForward, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI on 'double-click' events.
	/// </summary>

	void OnDoubleClick () { if (onDoubleClick && target != null) target.SendMessage(onDoubleClickForward, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI when the object is selected or deselected.
	/// </summary>

	void OnSelect (bool selected) { if (onSelect && target != null) target.SendMessage(onSelectForward, selected, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI when the object is dragged.
	/// </summary>

	void OnDrag (Vector2 delta) { if (onDrag && target != null) target.SendMessage(onDragForward, delta, SendMessageOptions.DontRequireReceiver); }
	
	/// <summary>
	/// Called by NGUI when the drag process has finished.
	/// </summary>
	
	void OnDragEnd () { if (onDragEnd && target != null) target.SendMessage(onDragEndForward, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI when something was dropped here.
	/// </summary>

	void OnDrop (GameObject go) { if (onDrop && target != null) target.SendMessage(onDropForward, go, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI when a character is received from the keyboard.
	/// </summary>

	void OnInput (string text) { if (onInput && target != null) target.SendMessage(onInputForward, text, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI on SUBMIT event (Enter key).
	/// </summary>

	void OnSubmit () { if (onSubmit && target != null) target.SendMessage(onSubmitForward, SendMessageOptions.DontRequireReceiver); }

	/// <summary>
	/// Called by NGUI's UIScrollWheel with a delta value
	/// </summary>

	void OnScroll (float delta) { if (onScroll && target != null) target.SendMessage(onScrollForward, delta, SendMessageOptions.DontRequireReceiver); }
}
