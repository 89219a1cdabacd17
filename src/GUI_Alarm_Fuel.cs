/*
 * Fuel warning light: left or right lights when that tank's ratio falls below 0.05, and asy when
 * the two tank ratios differ by more than 0.05.
 */
using UnityEngine;

public class GUI_Alarm_Fuel : GUI_Alarm_Base
{
	public enum AlarmType {left, right, asy};
	
	public AlarmType alarmType;
	
	protected override bool isInAlarm ()
	{
		bool alarmState = false;
		
		FuelManager fuelManager = Level.ActiveLevel.ActiveAircraft.fuelManager;
		
		if(alarmType == AlarmType.left && fuelManager.getTankRatio(FuelManager.TankPosition.Left) < 0.05f)
		alarmState = true;
		
		if(alarmType == AlarmType.right && fuelManager.getTankRatio(FuelManager.TankPosition.Right) < 0.05f)
		alarmState = true;
		
		// E.g. 0.40 left and 0.34 right differ by 0.06, so asy lights.
		if(alarmType == AlarmType.asy && Mathf.Abs(fuelManager.getTankRatio(FuelManager.TankPosition.Left) - fuelManager.getTankRatio(FuelManager.TankPosition.Right)) > 0.05f)
		alarmState = true;
			
		
		return alarmState;
	}
}
