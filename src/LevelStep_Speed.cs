/*
 * A level step accomplished while the StateManager speed is below 150; unlike
 * LevelStep_ReachSpeed, the threshold is fixed.
 */
using UnityEngine;

public class LevelStep_Speed : LevelStep
{
    public LevelStep_Speed(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
   
    }

    public override bool isAccomplished()
    { return StateManager.ActiveStateManager.Speed < 150f;  }
}
