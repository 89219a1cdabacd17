/*
 * Wraps an NGUI UISlider and fades its background, foreground and thumb together. In highlight
 * mode it tints the thumb and pushes "up" and "down" arrow children of the thumb apart along the
 * slider's axis, in proportion to evidence. The arrows start hidden, and their positions are saved
 * in Awake so that hiding can put them back.
 */
using UnityEngine;

public class SingleControlManager_Slider : SingleControlManager {
	protected UISlider slider;
	
	private UIWidget backgroundWidget;
	private UIWidget foregroundWidget;
	private UIWidget thumbWidget;
	private UIWidget upEvidenceWidget;
	private UIWidget downEvidenceWidget;
	
	private Vector3 downOriginalPosition;
	private Vector3 upOriginalPosition;
	public float evidenceArrowMoveAmount = 30f;
	
	override protected void Awake() {
		slider = GetComponent<UISlider>();
		
		// The background is the bound widget supplied by the base class.
		backgroundWidget = getBoundWidget();
		foregroundWidget = transform.FindChild("Foreground").GetComponent<UIWidget>();
		thumbWidget = transform.FindChild("Thumb").GetComponent<UIWidget>();
		
		upEvidenceWidget = thumbWidget.transform.FindChild("up").GetComponent<UIWidget>();
		downEvidenceWidget = thumbWidget.transform.FindChild("down").GetComponent<UIWidget>();
		
		upEvidenceWidget.gameObject.SetActive(false);
		downEvidenceWidget.gameObject.SetActive(false);
		
		downOriginalPosition = downEvidenceWidget.transform.localPosition;
		upOriginalPosition = upEvidenceWidget.transform.localPosition;
		base.Awake();
	}
	
	override public void setAlpha(float alpha) {
		Color color = new Color(1f, 1f, 1f, alpha);
		backgroundWidget.color = color;
		foregroundWidget.color = color;
		thumbWidget.color = color;
	}
	
	override public void setEvidence(float evidence, string verb) {
		Color opaqueColor = new Color(1f, 1f, 1f, 1f);
		Color color = new Color(1f, 1f, 1f, evidence);
		
		backgroundWidget.color = opaqueColor;
		foregroundWidget.color = opaqueColor;
		// The thumb goes from (1,0.5,0.5) at evidence 0 to white at 1, e.g. 0.4 gives green and
		// blue of 0.7.
		thumbWidget.color = new Color(1f, 0.5f + evidence / 2f, 0.5f + evidence / 2f, 1f);
		
		upEvidenceWidget.color = color;
		downEvidenceWidget.color = color;
		
		// Vertical fills move the arrows on Y and all other fills on X; with the default 30 and
		// evidence 0.5, each arrow sits 15 units from its start.
		if (slider.fillDirection == UIProgressBar.FillDirection.BottomToTop ||
			slider.fillDirection == UIProgressBar.FillDirection.TopToBottom) {
			downEvidenceWidget.transform.localPosition 
				= downOriginalPosition - Vector3.up * evidenceArrowMoveAmount * evidence;
			upEvidenceWidget.transform.localPosition 
				= upOriginalPosition + Vector3.up * evidenceArrowMoveAmount * evidence;	
		}
		else {
			downEvidenceWidget.transform.localPosition 
				= downOriginalPosition - Vector3.right * evidenceArrowMoveAmount * evidence;
			upEvidenceWidget.transform.localPosition 
				= upOriginalPosition + Vector3.right * evidenceArrowMoveAmount * evidence;
		}
	}
	
	override protected void showEvidenceVerb(string verb) {
		// Every verb tints the thumb red, but only "up" or "down" shows an arrow.
		thumbWidget.color = Color.red;
		
		if (verb.Equals("up")) 
			upEvidenceWidget.gameObject.SetActive(true);
		if (verb.Equals("down")) 
			downEvidenceWidget.gameObject.SetActive(true);
	}
	
	override protected void hideEvidenceVerb(string verb) {
		thumbWidget.color = Color.white;
		
		upEvidenceWidget.gameObject.SetActive(false);
		// Positions are reset so the next highlight starts from the saved spots.
		upEvidenceWidget.transform.localPosition = upOriginalPosition;
		
		downEvidenceWidget.gameObject.SetActive(false);
		downEvidenceWidget.transform.localPosition = downOriginalPosition;
	}
	
	/// <summary>
	/// Returns the raw NGUI value in the 0 to 1 range.
	/// </summary>
	public float getNGUISlidePosition() {
		return slider.value;
	}
}
