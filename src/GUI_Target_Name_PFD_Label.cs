/*
 * Shows the current target's full description, then runs the base UpdateEvery.
 */
using UnityEngine;

public class GUI_Target_Name_PFD_Label : GUI_UpdateEvery_Label {
	
	override protected void UpdateEvery () {
		label.text = StateManager.ActiveStateManager.CurrentNavigationState.targetFullDescription;
		
		base.UpdateEvery();
	}
}
