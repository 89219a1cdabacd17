/*
 * Completes the step while the altitude autopilot is on. Keeping the measured altitude within 3 of
 * targetAlt adds frame time and ends the step past two seconds. When needRaise is false, an
 * autopilot altTarget exactly equal to targetAlt also adds time and ends it past one second.
 */
using UnityEngine;

public class LevelStep_Autopilot_ALT : LevelStep 
{
	
	private float altCorrectFor;
	private float targetAlt;
	private bool needRaise;
	
	public LevelStep_Autopilot_ALT(TextMessageEntity _message, float _targetAlt, bool _needRaise, string _tutorialControlName = null, string _tutorialVerb = null, 
		TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		targetAlt = _targetAlt;
		needRaise = _needRaise;
	}
	
	public override void Init ()
	{
		base.Init ();
		altCorrectFor = 0;
	}
	
	public override bool isAccomplished ()
	{
		if(InputManager.ActiveInputManager.isAutoPilot_ALT_On)
		{
			if(!needRaise)
			{
				if(targetAlt == Level.ActiveLevel.ActiveAircraft.AutoPilot.altTarget)
				{
					altCorrectFor += Time.deltaTime;
				}
				if(altCorrectFor > 1)
				{
					return true;	
				}	
			}
			
			
			float distanceFromAlt = Mathf.Abs(StateManager.ActiveStateManager.Altitude - targetAlt);
			
			if(distanceFromAlt < 3)
			{
				altCorrectFor += Time.deltaTime;
				
				if(altCorrectFor > 2)
				{	
					return true;	
				}
			}
		}
		else
		{
			
			// Turning ALT off resets the counter, so the hold starts over.
			altCorrectFor = 0;
		}
		
		return false;
	}
}
