/*
 * Temperature label: shows the engine's temp factor times that engine's temp scale, truncated to
 * an integer in Start.
 */
using UnityEngine;

public class GUI_Engine_Temp_Label : GUI_Engine_Label
{

	void Start()
	{
		scale = (int)Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getTempScale ();
	}
	
	protected override float getTargetValue01()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getCurrentTempFactor ();
	}
}
