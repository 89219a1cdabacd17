/*
 * Reports speed minus target speed in knots, truncated toward zero. It returns 0 while the speed
 * sensor is damaged.
 */
using UnityEngine;

public class GUI_ILS_DeltaLabel_Speed : GUI_ILS_DeltaLabel {

	protected override int getDeltaValue() {
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
			return 0;
		
		return (int)((StateManager.ActiveStateManager.Speed - StateManager.ActiveStateManager.CurrentNavigationState.targetSpeed) / 0.514444f);
	}
}
