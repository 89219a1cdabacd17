/*
 * Oil gauge: feeds half the engine's current oil reading to the base.
 */
using UnityEngine;

public class GUI_Engine_Oil_Display : GUI_Engine_Display {

	public override float getTargetValue()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getCurrenOil ()*0.5f;
	}
}
