/*
 * Shows a two-state toggle by turning on either the "Background" or the "Checkmark" child, never
 * both, and fades and tints both children together. Pressing sets the state to the press flag, so
 * the toggle reads as checked while held and unchecked after release.
 */
using UnityEngine;

public class SingleControlManager_Button : SingleControlManager {
	private UIWidget backgroundWidget;
	private UIWidget checkmarkWidget;
	private bool _checked = false;
	public bool startChecked = false;
	
	void RevealWidget() {
		backgroundWidget = transform.FindChild("Background").GetComponent<UIWidget>();
		checkmarkWidget = transform.FindChild("Checkmark").GetComponent<UIWidget>();
	}
	
	override protected void Awake() {
		RevealWidget();
		// _checked starts false, so a true startChecked counts as a change here and sends
		// OnSwitch(true) during Awake.
		Checked = startChecked;
		base.Awake();
	}
	
	public bool Checked {
		get {
			return _checked;
		}
		set {
			// The setter may run before Awake has looked up the children, so the lookup is done
			// here on first use.
			if (backgroundWidget == null) RevealWidget();
			
			backgroundWidget.gameObject.SetActive(!value);
			checkmarkWidget.gameObject.SetActive(value);
			// OnSwitch is sent only on a real change; setting the same value again still refreshes
			// the two children but sends nothing.
			if (_checked != value) {
				SendMessage("OnSwitch", value, SendMessageOptions.DontRequireReceiver);
			}
			_checked = value;
		}
	}
	
	override public void setAlpha(float alpha) {
		Color color = new Color(1f, 1f, 1f, alpha);
		backgroundWidget.color = color;
		checkmarkWidget.color = color;
	}
	
	override public void setEvidence(float evidence, string verb) {
		Color color = new Color(1f, evidence, evidence, 1f);
		backgroundWidget.color = color;
		checkmarkWidget.color = color;
	}
	
	override public void OnPress(bool isPressed) {
		if (isPressed && audio) audio.Play();
		Checked = isPressed;
		base.OnPress(isPressed);
	}
}
