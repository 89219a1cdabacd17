/*
 * Completes the step once the active aircraft reports AntiIceOn, so the step waits for that
 * instead of the message timer.
 */
using UnityEngine;

public class LevelStep_AntiIce_Ok : LevelStep 
{
	public LevelStep_AntiIce_Ok(TextMessageEntity _message, string _tutorialControlName = null, 
		string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		
	}
	
	
	public override bool isAccomplished ()
	{
		return Level.ActiveLevel.ActiveAircraft.AntiIceOn;
	}
	
}
