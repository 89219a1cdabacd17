/*
 * A level step accomplished when the aircraft is nearly stopped, with speed under 0.1, inside a
 * stop zone whose tag equals targetZone.
 */
using UnityEngine;

public class LevelStep_ReachZone : LevelStep
{
    private string targetZone;

    public LevelStep_ReachZone(TextMessageEntity _message, string _targetZone, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetZone = _targetZone;
    }

    public override bool isAccomplished()
    {
        // Both checks come first, so the zone tag is compared only while the aircraft is inside a
        // zone.
        if (StateManager.ActiveStateManager.Speed < 0.1f && StopZoneDetector.aircraftIsInside)
        {
            return StopZoneDetector.currentZoneTag.Equals(targetZone);
        }

        return false;
    }
}
