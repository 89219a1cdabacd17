/*
 * Completes once getEngineRequestPower for the chosen engine is at or below enginePower. Only the
 * requested power is read, not the engine's actual state.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineDown : LevelStep
{
    int engineIndex;
    float enginePower;

    public LevelStep_EngineDown(TextMessageEntity _message, int _engineIndex, float _power, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        engineIndex = _engineIndex;
        enginePower = _power;
    }

    public override bool isAccomplished()
    {
        return InputManager.ActiveInputManager.getEngineRequestPower(engineIndex) <= enginePower;
    }
}
