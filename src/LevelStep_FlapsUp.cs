/*
 * Completes once the aircraft's Flaps value is at most 0.001, so a setting that is nearly closed
 * still counts.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di tutorial per attesa flapup
/// </summary>
public class LevelStep_FlapsUp : LevelStep
{
    public LevelStep_FlapsUp(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }
    override public bool isAccomplished()
    {
        return (Level.ActiveLevel.ActiveAircraft.Flaps <= 0.001f);
    }
}
