/*
 * Shows temperature in °C and °F, falling 6.5 degrees per 1000 units of aircraft height from the
 * level's sea-level value. Random.Range(-1,1) adds -1 or 0.
 */
using UnityEngine;

public class GUI_TempLabel : GUI_UpdateEvery_Label {
	
	float deltaEvery100M = 6.5f/1000f;
	
	override protected void UpdateEvery () {
		int c = (int)(Level.ActiveLevel.TempAtSeaLevel - deltaEvery100M * Level.ActiveLevel.ActiveAircraft.transform.position.y + UnityEngine.Random.Range(-1,1));
		int f = (int)(c * 9 / 5f + 32);
		
		label.text = c + "°C / " + f   + "°F";
	}
}
