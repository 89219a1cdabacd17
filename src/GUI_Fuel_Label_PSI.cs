/*
 * Supplies the label with the left tank's pressure when targetTank is Left, and the right tank's
 * otherwise.
 */
using UnityEngine;

public class GUI_Fuel_Label_PSI : GUI_Fuel_Label {

	override protected float getTargetValue01() {

		Aircraft aircraft = Level.ActiveLevel.ActiveAircraft;
		
		if(targetTank==FuelManager.TankPosition.Left) return aircraft.fuelManager.leftPSI;
		return aircraft.fuelManager.rightPSI;
	}
}
