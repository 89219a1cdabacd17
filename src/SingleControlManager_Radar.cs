/*
 * Highlights one part of a radar chosen by the verb: "Radar" selects the background, "PointTo" the
 * pointer under "targetPivot", and "TargetOrientation" the orientation widget. setEvidence tints
 * the chosen part and hiding resets it to white.
 */
using UnityEngine;

public class SingleControlManager_Radar : SingleControlManager {
	private UIWidget background;
	private UIWidget pointTo;
	private UIWidget targetOrientation;
	
	private UIWidget evidenceTarget;
	
	override protected void Awake() {
		background = transform.FindChild("Background").GetComponent<UIWidget>();
		
		pointTo = transform.FindChild("targetPivot").FindChild("PointTo").GetComponent<UIWidget>();
		targetOrientation = transform.FindChild("TargetOrientation").GetComponent<UIWidget>();
		
		base.Awake();
	}
	
	override protected void showEvidenceVerb(string verb) {
		// A verb that matches none of the three keeps the part chosen earlier.
		if (verb.Equals("Radar")) evidenceTarget = background;
		if (verb.Equals("PointTo")) evidenceTarget = pointTo;
		if (verb.Equals("TargetOrientation")) evidenceTarget = targetOrientation;
	}
	
	override public void setEvidence(float evidence, string verb) {
		evidenceTarget.color = new Color(1f, evidence, evidence, 1f);
	}
	
	override protected void hideEvidenceVerb(string verb) {
		evidenceTarget.color = Color.white;
	}
}
