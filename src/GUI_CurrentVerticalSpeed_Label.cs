/*
 * Shows vertical speed in feet per minute, truncated and clamped to ±6000, blinking the error text
 * while the altitude sensor is damaged.
 */
using UnityEngine;

public class GUI_CurrentVerticalSpeed_Label : GUI_UpdateEvery_Label {

	public string ErrorString = "ERR";
	
	protected override void UpdateEvery ()
	{
		if(Level.ActiveLevel.ActiveAircraft.damageManager.altitudeSensor.isCurrentyDamaged)
		{
			label.text = Time.time % 1f > 0.5f ? ErrorString : string.Empty;
			return;
		}
		
		int VerticalSpeed = Mathf.Clamp( (int)(StateManager.ActiveStateManager.VerticalSpeed / 0.3048f *60f), -6000, 6000 );
		
		// Zero and negatives start with a dash and positives with a space; e.g. -1234 gives a
		// dash, two spaces, then 1234.
		string VerticalSpeedString = string.Format("{0} {1}", VerticalSpeed > 0 ? string.Empty : "- ", Mathf.Abs(VerticalSpeed));
		
		if(!VerticalSpeedString.Equals(label.text))
			label.text = VerticalSpeedString;
		
	}

}
