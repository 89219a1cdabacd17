/*
 * Rotates this object by the aircraft's y angle minus the level's wind direction. Updates are
 * skipped while there is no active state manager.
 */
using UnityEngine;

public class GUI_Wind_Heading : UpdateEveryBase {

	override protected void UpdateEvery () {
		if(StateManager.ActiveStateManager!=null) {
			float wind = (StateManager.ActiveStateManager.AircraftEulerAngles.y) - Level.ActiveLevel.SettingsWindDirection;
	
			transform.localEulerAngles = new Vector3(0,0, wind);
		}
	}
}
