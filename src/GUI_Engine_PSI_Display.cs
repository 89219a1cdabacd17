/*
 * Pressure gauge: feeds the engine's current PSI value straight to the base.
 */
using UnityEngine;

public class GUI_Engine_PSI_Display : GUI_Engine_Display
{
	public override float getTargetValue()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getCurrentPSI ();
	}
}
