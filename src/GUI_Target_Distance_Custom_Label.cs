/*
 * Shows the custom navigation distance in nautical miles to one decimal; 4,630 m gives "2.5 nm".
 */
using UnityEngine;

public class GUI_Target_Distance_Custom_Label : GUI_UpdateEvery_Label {
	
	override protected void UpdateEvery () {
		label.text = string.Format("{0:0.0} nm",StateManager.ActiveStateManager.CustomNavigationState.distance / 1852f );
	}
}
