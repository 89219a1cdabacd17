/*
 * Completes whenever the chosen engine is in any state other than Broken, and stays open while it
 * is Broken.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineBroked : LevelStep
{
    int engineIndex;

    /// <summary>
    /// This constructor never sets engineIndex, which keeps its default 0, so the step checks
    /// engine 0.
    /// </summary>
    public LevelStep_EngineBroked(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public LevelStep_EngineBroked(int _engine) :
        base(null)
    {
        engineIndex = _engine;
    }

    public override bool isAccomplished()
    {
        return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].CurrentEngineState == Engine.EngineState.Broken ? false : true;
    }
}
