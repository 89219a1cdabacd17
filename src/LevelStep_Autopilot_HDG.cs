/*
 * Completes the step after the heading autopilot has been on with the aircraft's yaw within 1
 * degree of the mission's target heading for more than one second in total. Mathf.DeltaAngle wraps
 * the difference, so 359 against 1 counts as 2.
 */
using UnityEngine;

public class LevelStep_Autopilot_HDG : LevelStep 
{
	private float timeCorrectHeading;
	
	public LevelStep_Autopilot_HDG(TextMessageEntity _message, string _tutorialControlName = null, 
		string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		
	}
	
	public override void Init ()
	{
		base.Init ();
		
		timeCorrectHeading = 0;		
	}
	
	
	public override bool isAccomplished ()
	{
		if(InputManager.ActiveInputManager.isAutoPilot_HDG_On)
		{
			float diffAngle = Mathf.Abs(Mathf.DeltaAngle(StateManager.ActiveStateManager.AircraftEulerAngles.y, StateManager.ActiveStateManager.MissionNavigationState.targetHeading));
			
			Debug.Log("Diff Angle:" + diffAngle);
		
			if(diffAngle <= 1)
			{
				timeCorrectHeading += Time.deltaTime;
				
				if(timeCorrectHeading > 1)
				{
					return true;	
				}
			}
		}
		else
		{
			// Turning HDG off resets the total; frames that are only outside tolerance do not.
			timeCorrectHeading = 0;
		}
				
		
		return false;
	}
		
}
