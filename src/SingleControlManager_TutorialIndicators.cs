/*
 * Shows animated tutorial hints for rotating and pitching the device. Awake hides both hints.
 * showEvidenceVerb shows only the hint named by the verb. setEvidence swaps both hints between
 * their two frames on a timer, whatever its arguments.
 */
using UnityEngine;

public class SingleControlManager_TutorialIndicators : SingleControlManager {
	
	UISprite rotate_help;
	UISprite pitch_help;
	
	/// <summary>
	/// Hints start hidden, so nothing is shown until a verb is given.
	/// </summary>
	protected override void Awake() {
		rotate_help=transform.FindChild("rotate_help").GetComponent<UISprite>();
		pitch_help=transform.FindChild("pitch_help").GetComponent<UISprite>();
		rotate_help.gameObject.SetActive(false);
		pitch_help.gameObject.SetActive(false);
		base.Awake();
	}
	
	protected override void showEvidenceVerb (string verb)
	{
		// Any verb that is neither name hides both hints.
		rotate_help.gameObject.SetActive(verb.Equals("rotate_help"));
		pitch_help.gameObject.SetActive(verb.Equals("pitch_help"));
	}
	
	protected override void hideEvidenceVerb (string verb)
	{
		rotate_help.gameObject.SetActive(false);
		pitch_help.gameObject.SetActive(false);
	}
	
	public override void setEvidence (float evidence, string verb)
	{
		// Both arguments are ignored. The frame index changes every 1/1.2 s, about 0.83 s.
		// Example: at Time.time 1.0, 1.2 truncates to 1, which is odd, so the "b" frames show.
		int evidenceFunction=(int)(Time.time*1.2f);
		int evidenceCurve=evidenceFunction%2;
		
		rotate_help.spriteName=evidenceCurve==0?"ipad_rotate_1a":"ipad_rotate_1b";
		pitch_help.spriteName=evidenceCurve==0?"ipad_rotate_2a":"ipad_rotate_2b";
	}
}
