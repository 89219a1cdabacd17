/*
 * Feeds the gauge the fuel manager's tank ratio for tankTarget.
 */
using UnityEngine;

public class GUI_Fuel_Display_Qty : GUI_Fuel_Display {

	public override float getTargetValue () {
		
		return Level.ActiveLevel.ActiveAircraft.fuelManager.getTankRatio(this.tankTarget);
	}
}
