/*
 * A level step accomplished while the StateManager speed is strictly above the speed given to the
 * constructor.
 */
using UnityEngine;

public class LevelStep_ReachSpeed : LevelStep
{
    private float targetSpeed;

    public LevelStep_ReachSpeed(TextMessageEntity _message, float _speed, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetSpeed = _speed;
    }

    public override bool isAccomplished()
    {
        return StateManager.ActiveStateManager.Speed > targetSpeed;
    }
}
