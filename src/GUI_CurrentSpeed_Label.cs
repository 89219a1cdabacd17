/*
 * Shows speed in whole knots (metres per second divided by 0.514444, truncated), or blinks the
 * error text each second while the speed sensor is damaged.
 */
using UnityEngine;

public class GUI_CurrentSpeed_Label : GUI_UpdateEvery_Label {

	public string ErrorString = "ERR";
	
	protected override void UpdateEvery ()
	{
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.speedSensor.isCurrentyDamaged)
		{
		label.text = Time.time % 1f > 0.5f ? ErrorString : string.Empty;
		return;
		}
		
		int speed = (int)(StateManager.ActiveStateManager.Speed/ 0.514444f);
	
		string SpeedAsString = speed.ToString();
		
		if(!SpeedAsString.Equals(label.text))
			label.text = SpeedAsString;
	}
}
