/*
 * Shows the current target distance in nautical miles to one decimal, with no unit.
 */
using UnityEngine;

public class GUI_Target_Distance_Label : GUI_UpdateEvery_Label {
	
	override protected void UpdateEvery () {
		label.text = string.Format("{0:0.0}",StateManager.ActiveStateManager.CurrentNavigationState.distance / 1852f );
	}
}
