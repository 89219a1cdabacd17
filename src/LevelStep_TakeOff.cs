/*
 * A level step accomplished once Stato is INVOLO, Velocita is above 10, altitude is above
 * minAltitude (default 200) and the flown distance is past Distance.
 */
using UnityEngine;

public class LevelStep_TakeOff : LevelStep
{
    public float Distance;
    public float minAltitude;

    public LevelStep_TakeOff(TextMessageEntity _message, float _distance, float _minAltitude = 200, string _tutorialControl = null, string _tutorialVerb = null, TextMessagePool p = null) : base(_message, _tutorialControl, _tutorialVerb, p)
    {
        Distance = _distance;
        minAltitude = _minAltitude;
    }

    public override void Init()
    {
        // Resets the flown distance so that Distance counts from the start of this step.
        StateManager.ActiveStateManager.distanceFlied = 0f;
        base.Init();
    }

    public override bool isAccomplished()
    {
        return (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO)
            && Level.ActiveLevel.ActiveAircraft.Velocita > 10f
            && StateManager.ActiveStateManager.Altitude > minAltitude
            && StateManager.ActiveStateManager.distanceFlied > Distance;
    }

}
