/*
 * Drives a covered switch with three states (closed, open and pressed) and shows exactly one of
 * six children for the current state and blink flag. Clicks cycle closed, open, pressed, open,
 * pressed. OnSwitch(true) is sent on entering pressed and OnSwitch(false) on leaving it, while
 * OnClose returns to closed and sends no message. While the engine at engineIndex of the active
 * aircraft is fired, the lit variant blinks once per second.
 */
using UnityEngine;

public class SingleControlManager_Fire : SingleControlManager {
	public int engineIndex;
	
	/// <summary>
	/// Unknow is never assigned here; if it were, setByState would hide all six children.
	/// </summary>
	private enum State {
		Unknow,
		Closed,
		Open,
		Pressed
	};
	
	/// <summary>
	/// The last-seen values start equal to the current ones, so setByState first runs only after a
	/// change; until then the children keep their scene state.
	/// </summary>
	private State state = State.Closed;
	private State lastState = State.Closed;
	private bool onEffect = false;
	private bool lastOnEffect = false;
	
	private UIWidget closeStateOn;
	private UIWidget closeStateOff;
	private UIWidget openStateOn;
	private UIWidget openStateOff;
	private UIWidget pressedStateOn;
	private UIWidget pressedStateOff;

	/// <summary>
	/// Bounds are taken from the closed, unlit child.
	/// </summary>
	override public UIWidget getBoundWidget() {
		return transform.FindChild("closeStateOff").GetComponent<UIWidget>();
	}
	
	void RevealWidget() {
		closeStateOn = transform.FindChild("closeStateOn").GetComponent<UIWidget>();
		closeStateOff = transform.FindChild("closeStateOff").GetComponent<UIWidget>();
		
		openStateOn = transform.FindChild("openStateOn").GetComponent<UIWidget>();
		openStateOff = transform.FindChild("openStateOff").GetComponent<UIWidget>();
		
		pressedStateOn = transform.FindChild("pressedStateOn").GetComponent<UIWidget>();
		pressedStateOff = transform.FindChild("pressedStateOff").GetComponent<UIWidget>();
	}

	override protected void Awake() {
		RevealWidget();
		base.Awake();
	}
	
	void setByState() {
		closeStateOn.gameObject.SetActive(state == State.Closed && onEffect);
		closeStateOff.gameObject.SetActive(state == State.Closed && !onEffect);

		openStateOn.gameObject.SetActive(state == State.Open && onEffect);
		openStateOff.gameObject.SetActive(state == State.Open && !onEffect);

		pressedStateOn.gameObject.SetActive(state == State.Pressed && onEffect);
		pressedStateOff.gameObject.SetActive(state == State.Pressed && !onEffect);
	}
	
	override protected void Update() {
		base.Update();
		
		if (Application.isPlaying) {
			onEffect = false;
			// Time.time % 1f > 0.5f is true during the second half of each second, e.g. lit at
			// t=3.7 and unlit at t=3.2.
			if (Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].CurrentEngineState == Engine.EngineState.Fired 
				&& Time.time % 1f > 0.5f) 
			{
				onEffect = true;
			}
			// Children are switched only when the state or the blink flag changes, not on every
			// frame.
			if (lastState != state || onEffect != lastOnEffect) {
				setByState();
				lastState = state;
				lastOnEffect = onEffect;
			}
		}
	}
	
	public void OnClose() {
		state = State.Closed;
	}
	
	public virtual void OnClick() {
		if (audio) audio.Play();
		if (state == State.Closed) {
			state = State.Open;
		} else if (state == State.Open) {
			state = State.Pressed;
			// OnSwitch goes to the other components on this GameObject; none is required.
			SendMessage("OnSwitch", true, SendMessageOptions.DontRequireReceiver);
		} else if (state == State.Pressed) {
			state = State.Open;
			SendMessage("OnSwitch", false, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void OnDragEnd() {
	}
}
