/*
 * A level step accomplished when GearBrake is above zero while Stato is ATERRA; the parameterless
 * constructor creates it with no message.
 */
using UnityEngine;

public class LevelStep_UseGearBrake : LevelStep
{
    public LevelStep_UseGearBrake() : base(null)
    {
    }

    public LevelStep_UseGearBrake(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public override bool isAccomplished()
    {
        return Level.ActiveLevel.ActiveAircraft.GearBrake > 0f && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA;
    }
}
