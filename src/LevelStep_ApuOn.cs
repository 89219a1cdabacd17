/// <summary>
/// Completes the step when the active input manager reports isApuOn; message timing alone no longer
/// ends the step.
/// </summary>
public class LevelStep_ApuOn : LevelStep 
{
	public LevelStep_ApuOn(TextMessageEntity _message, string _tutorialControlName = null, 
		string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		
	}
	
	
	public override bool isAccomplished ()
	{
		return InputManager.ActiveInputManager.isApuOn;
	}
	
}
