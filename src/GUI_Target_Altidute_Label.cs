/*
 * Shows the target altitude in whole feet. While the altitude sensor is damaged, it blinks "ERR"
 * in a one-second cycle instead.
 */
using UnityEngine;

public class GUI_Target_Altidute_Label : GUI_UpdateEvery_Label {
	
	override protected void UpdateEvery () {
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged) {
			label.text =  Time.time%1f>0.5f ? "ERR" : string.Empty;
			return;
		}
		
		int m = (int)(StateManager.ActiveStateManager.CurrentNavigationState.targetAltitude / 0.3048f);
		label.text = m.ToString();	
	}

}
