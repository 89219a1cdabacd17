/// <summary>
/// Completes a step when the on flag of one chosen autopilot mode in the active input manager
/// equals targetState. This lets one class cover both switching a mode on and switching it off.
/// </summary>
public class LevelStep_Autopilot : LevelStep 
{
	public enum AutoPilot
	{
		SPD, HDG, ALT, VS
	}
	
	private AutoPilot type;
	private bool targetState;
	
	public LevelStep_Autopilot(TextMessageEntity _message, LevelStep_Autopilot.AutoPilot _type, bool _targetState, string _tutorialControlName = null, 
		string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null):
		base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
	{
		type = _type;
		targetState = _targetState;
	}
	
	
	public override bool isAccomplished ()
	{
		if(type == AutoPilot.SPD)
			return InputManager.ActiveInputManager.isAutoPilot_SPD_On == targetState;
		else if(type == AutoPilot.ALT)
			return InputManager.ActiveInputManager.isAutoPilot_ALT_On == targetState;
		else if(type == AutoPilot.HDG)
			return InputManager.ActiveInputManager.isAutoPilot_HDG_On == targetState;
		else if(type == AutoPilot.VS)
			return InputManager.ActiveInputManager.isAutoPilot_VS_On == targetState;
		
		// Reached only for an enum value outside the four checked, which keeps the step waiting.
		return false;
	}
	
}
