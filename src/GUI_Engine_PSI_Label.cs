/*
 * Pressure label: shows the engine's PSI value times scale.
 */
using UnityEngine;

public class GUI_Engine_PSI_Label : GUI_Engine_Label
{
	protected override float getTargetValue01()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getCurrentPSI ();
	}

}
