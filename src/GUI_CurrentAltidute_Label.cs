/*
 * Writes altitude in feet as the whole value, the thousands or the last three digits, and blinks
 * the error text each second while the altitude sensor is damaged.
 */
using UnityEngine;

public class GUI_CurrentAltidute_Label : GUI_UpdateEvery_Label {

	public enum AltitudeMode{Total, Kilo, Kilo_Part};
	
	public AltitudeMode Mode;
	
	public string ErrorString = "ERR";
	
	protected override void UpdateEvery ()
	{
		
		string currentAltitude = string.Empty;
		
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			// Kilo stays blank, so only one part of a split readout blinks the error.
			if(Mode != AltitudeMode.Kilo)
			{
			currentAltitude = Time.time % 1f > 0.5f ? ErrorString : string.Empty;
			}
		}
		else
		{
			
		
			int altitude = (int)(StateManager.ActiveStateManager.Altitude/ 0.3048f);
		
			if(Mode == AltitudeMode.Total)
			currentAltitude = altitude.ToString();
		
			if(Mode == AltitudeMode.Kilo)
			{
				altitude = altitude/1000;
				currentAltitude = altitude.ToString();
			}
		
			if(Mode == AltitudeMode.Kilo_Part)
			{
				// E.g. 12345 ft: Kilo shows 12, Kilo_Part shows 345.
				altitude %= 1000;
			
				currentAltitude = altitude.ToString("000");
			}
		}
		
		if(!currentAltitude.Equals(label.text))
			label.text = currentAltitude;
	}

}
