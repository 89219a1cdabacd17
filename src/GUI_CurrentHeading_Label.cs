/*
 * Shows aircraft yaw rounded to whole degrees, e.g. 89.6 gives 90, and writes the label only when
 * the text changes.
 */
using UnityEngine;

public class GUI_CurrentHeading_Label : GUI_UpdateEvery_Label {

	protected override void UpdateEvery ()
	{
		string currentHeading = ((int)(StateManager.ActiveStateManager.AircraftEulerAngles.y + 0.5f)).ToString();	

		if(!currentHeading.Equals(label.text))
			label.text = currentHeading;
	}

}
