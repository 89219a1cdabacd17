/*
 * Feeds the gauge the left tank's pressure when tankTarget is Left, and the right tank's
 * otherwise.
 */
using UnityEngine;

public class GUI_Fuel_Display_PSI : GUI_Fuel_Display {

	public override float getTargetValue() {
		
		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		
		if(tankTarget==FuelManager.TankPosition.Left) return aircraft.fuelManager.leftPSI;
		return aircraft.fuelManager.rightPSI;
	}
}
