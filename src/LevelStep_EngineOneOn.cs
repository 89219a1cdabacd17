/*
 * Completes when the input switch for engine 0 is on, whether or not that engine has actually
 * started.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineOneOn : LevelStep
{
    public LevelStep_EngineOneOn(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {

    }
    public override bool isAccomplished()
    {
        return InputManager.ActiveInputManager.getEngineSwitch(0);
    }
}
