/*
 * Completes the step while the speed autopilot is on. Keeping the measured speed within 3 of
 * targetSpeed adds frame time and ends the step past three seconds. When needRaise is false, an
 * autopilot spdTarget exactly equal to targetSpeed also adds time and ends it past one second.
 */
using UnityEngine;

public class LevelStep_Autopilot_SPD : LevelStep 
{
	private float speedCorrectFor;
	private float targetSpeed;
	private bool needRaise;
	
	public LevelStep_Autopilot_SPD(TextMessageEntity _message, float _targetSpeed, bool _needRaise, string _tutorialControlName = null, string _tutorialVerb = null, 
		TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		targetSpeed = _targetSpeed;
		needRaise = _needRaise;
	}
	
	public override void Init ()
	{
		base.Init ();
		speedCorrectFor = 0;
	}
	
	public override bool isAccomplished ()
	{
		if(InputManager.ActiveInputManager.isAutoPilot_SPD_On)
		{
			if(!needRaise)
			{
				if(targetSpeed == Level.ActiveLevel.ActiveAircraft.AutoPilot.spdTarget)
				{
					speedCorrectFor += Time.deltaTime;
				}
				if(speedCorrectFor > 1)
				{
					return true;	
				}	
			}
			
			
			float distanceFromSpeed = Mathf.Abs(StateManager.ActiveStateManager.Speed - targetSpeed);
			
			if(distanceFromSpeed < 3)
			{
				speedCorrectFor += Time.deltaTime;
				
				if(speedCorrectFor > 3)
				{
					return true;	
				}
			}
		}
		else
		{
			
			// Turning SPD off resets the counter, so the hold starts over.
			speedCorrectFor = 0;
		}
		
		return false;
	}
}
