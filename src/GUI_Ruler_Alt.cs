using UnityEngine;

/// <summary>
/// Shows altitude in whole feet against the navigation target altitude in feet. Both read 0 while
/// the altitude sensor is damaged.
/// </summary>
public class GUI_Ruler_Alt : GUI_Ruler {

	protected override float getValue() {
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
			return 0;
		
		return (int)(StateManager.ActiveStateManager.Altitude / 0.3048f);
	}
	
	protected override float getTargetValue () {
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
			return 0;
		
		return StateManager.ActiveStateManager.CurrentNavigationState.targetAltitude / 0.3048f;
	}
}
