/*
 * Shows the target speed in whole knots. While the speed sensor is damaged, it blinks "ERR" in a
 * one-second cycle instead.
 */
using UnityEngine;

public class GUI_Target_Speed_Label : GUI_UpdateEvery_Label {
	
	override protected void UpdateEvery () {
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged) {
			label.text = Time.time%1f>0.5f ? "ERR" : string.Empty;
			return;
		}
		
		int kn = (int)(StateManager.ActiveStateManager.CurrentNavigationState.targetSpeed / 0.514444f);
		label.text = kn.ToString();	
	}

}
