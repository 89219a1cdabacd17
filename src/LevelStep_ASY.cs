/// <summary>
/// Completes the step as soon as the active aircraft's fuel manager reports isAsyState false,
/// whatever the message timing.
/// </summary>
public class LevelStep_ASY: LevelStep
{
	
	public LevelStep_ASY(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
	
	}
	
	
	public override bool isAccomplished ()
	{
		return !Level.ActiveLevel.ActiveAircraft.fuelManager.isAsyState;
	}
}
