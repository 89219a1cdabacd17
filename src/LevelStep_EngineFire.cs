/*
 * Completes once no engine in scope is in the Fired state, whether that scope is one engine or
 * every engine. The constructor replaces any solicit pool passed in with three localized fire-off
 * reminders.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineFire : LevelStep
{
    // -1 = all Engines
    int engineIndex;

    public LevelStep_EngineFire(TextMessageEntity _message, int _engineIndex, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        engineIndex = _engineIndex;
        solicitMessagesPool = new TextMessagePool(5, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_sola",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
            TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_solb",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal),
            TextMessageEntity.CreateLocalized("msg_mss_fire_fireoff_solc",TextMessageEntity.Expression.Normal,TextMessageEntity.MessageUrgency.Normal)
        });
    }

    public override bool isAccomplished()
    {
        // With -1, every entry in engines is scanned, and a single Fired engine keeps the step
        // open. An empty engine list yields true at once. Any other index checks only that engine.
        if (engineIndex == -1)
        {
            bool res = true;
            for (int i = 0; i < Level.ActiveLevel.ActiveAircraft.goEngineManager.engines.Length; i++)
                if (Level.ActiveLevel.ActiveAircraft.goEngineManager[i].CurrentEngineState == Engine.EngineState.Fired)
                    res = false;
            return res;
        }
        else
            return Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex].CurrentEngineState == Engine.EngineState.Fired ? false : true;
    }
}
