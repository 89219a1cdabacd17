/*
 * Reports altitude minus target altitude in feet, truncated toward zero. It returns 0 while the
 * altitude sensor is damaged.
 */
using UnityEngine;

public class GUI_ILS_DeltaLabel_Alt : GUI_ILS_DeltaLabel {

	protected override int getDeltaValue() {
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
			return 0;
		
		return (int)((StateManager.ActiveStateManager.Altitude - StateManager.ActiveStateManager.CurrentNavigationState.targetAltitude) / 0.3048f);
	}
}
