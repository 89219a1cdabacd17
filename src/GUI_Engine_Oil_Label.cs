/*
 * Oil label: shows half the engine's oil reading times 32 with one decimal in the system culture;
 * other states behave as in the base label.
 */
using UnityEngine;

public class GUI_Engine_Oil_Label : GUI_Engine_Label {

	
	void Start()
	{
		// Replaces the base default of 321.
		scale = 32;
	}

	protected override float getTargetValue01()
	{
		return Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].getCurrenOil ()*0.5f;
	}
	
	protected override void setGraphics()
	{
		
		if(currentDisplayState == Engine.EngineDisplayState.Off )
		{
			label.color = new Color(0.25f, 0.25f, 0.25f, 1f);
			label.text = "---";
		}
		else if (currentDisplayState == Engine.EngineDisplayState.Broken)
		{
			label.color = Color.red; 
			label.text = "XXX";
		}
		else if (currentDisplayState == Engine.EngineDisplayState.EmptyFuel)
		{
			label.color = Color.red; 
			label.text = "NF";
		}
		else 
		{
			if(currentDisplayState == Engine.EngineDisplayState.Starting)
				label.color = Color.grey;
			else
				label.color = gradient.Evaluate(currentAmount);
			
			// E.g. an oil reading of 1.5 gives 0.75, shown as 24.0.
			label.text =string.Format(Master.SysCulture, "{0:0.0}", scale* currentAmount);
		}
	}
}
