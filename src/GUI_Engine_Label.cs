/*
 * Base for numeric engine labels: subclasses return a value from getTargetValue01, and text and
 * colour are rebuilt only when that value or the engine display state changes; Off, Broken and
 * EmptyFuel show fixed texts, otherwise the value times scale is shown, grey while starting.
 */
using UnityEngine;

public class GUI_Engine_Label : GUI_UpdateEvery_Label {

	public Gradient gradient;
	protected float currentAmount;
	public int engineIndex;
	public int scale = 321;
	protected Engine.EngineDisplayState currentDisplayState = Engine.EngineDisplayState.Off;
	
	protected virtual float getTargetValue01()
	{
		return 0f;
	}
	
	/// <summary>
	/// Draws at once on enable rather than waiting for the first UpdateEvery.
	/// </summary>
	protected override void OnEnable ()
	{
		currentAmount = getTargetValue01();
	
		setGraphics();
		
		base.OnEnable();
	}
	
	protected override void UpdateEvery()
	{
		float newAmount = getTargetValue01 ();
		Engine.EngineDisplayState newDisplayState = Level.ActiveLevel.ActiveAircraft.goEngineManager [engineIndex].engineDisplayState;
		
		if(currentAmount != newAmount || currentDisplayState != newDisplayState)
		{
			currentAmount = newAmount;
			currentDisplayState = newDisplayState;
			setGraphics();
		}
	}
	
	protected virtual void setGraphics()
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
			
			// Truncated, e.g. 0.5 with the default scale 321 shows 160.
			label.text = ((int)(scale*currentAmount)).ToString();
		}
	}
}
