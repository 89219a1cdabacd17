using UnityEngine;

/// <summary>
/// Shows speed and the navigation target speed in knots. Both read 0 while the speed sensor is
/// damaged.
/// </summary>
public class GUI_Ruler_Speed : GUI_Ruler {

	protected override float getValue() {
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
			return 0;
		return StateManager.ActiveStateManager.Speed / 0.514444f;
	}
	
	protected override float getTargetValue () {
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
			return 0;
		return StateManager.ActiveStateManager.CurrentNavigationState.targetSpeed / 0.514444f;
	}
}
