/*
 * Copies the mission navigation target's ident into this object's UILabel on each UpdateEvery
 * call.
 */
using UnityEngine;

public class GUI_Target_Mission_Name_Label : UpdateEveryBase {

	private UILabel label;
	
	// Use this for initialization
	void Awake () {
		label = GetComponent<UILabel>();
	}
	
	override protected void UpdateEvery () {
		label.text = StateManager.ActiveStateManager.MissionNavigationState.targetIdent;
	}
}
