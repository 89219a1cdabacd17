/*
 * Writes the navigator's latitude and/or longitude with two decimals in the app culture, e.g. "LAT
 * 45.12 LON 9.30" when both flags are set.
 */
using UnityEngine;

public class GUI_Current_Coordinate : GUI_UpdateEvery_Label {

	public bool latidute;
	public bool longidute;
	
	protected override void UpdateEvery ()
	{
		base.UpdateEvery ();
		
		string coordinate = string.Empty;
	
		if(latidute)
		coordinate = string.Format(Master.AppCulture, "LAT {0:0.00}", RNavigator.ActiveNavigator.CurrentLatitude) + " ";
		
		if(longidute)
		coordinate = coordinate + string.Format(Master.AppCulture, "LON {0:0.00}", RNavigator.ActiveNavigator.CurrentLongitude);
		
		label.text = coordinate;
	
	}
}
