/*
 * Gives the same evidence tint as the "Value" label variant, but applies it to the widget on this
 * GameObject. That widget is also the bound widget, and its Awake colour is restored when the
 * highlight is hidden.
 */
using UnityEngine;

public class SingleControlManager_Label : SingleControlManager {
	private UIWidget valueLabel;
	private Color valueLabelOriginalColor;
	
	override public UIWidget getBoundWidget() {
		return GetComponent<UIWidget>();
	}
	
	override protected void Awake() {
		valueLabel = GetComponent<UIWidget>();
		valueLabelOriginalColor = valueLabel.color;
		base.Awake();
	}
	
	/// <summary>
	/// Left empty because tinting starts with the first setEvidence call.
	/// </summary>
	override protected void showEvidenceVerb(string verb) {
	}
	
	override public void setEvidence(float evidence, string verb) {
		Color color = new Color(1f, evidence, evidence, 1f);
		valueLabel.color = color;
	}
	
	override protected void hideEvidenceVerb(string verb) {
		valueLabel.color = valueLabelOriginalColor;
	}
}
