/*
 * Waits until altitude falls below alt, then calls FireEngine(0.15f) on engines 1 and 0 and
 * completes in that same poll.
 */
using UnityEngine;

public class LevelStep_DamageEngineAtAlt : LevelStep
{
    private float alt;
    public LevelStep_DamageEngineAtAlt(TextMessageEntity me, float _alt)
        : base(me)
    {
        alt = _alt;
    }

    public override bool isAccomplished()
    {
        if (StateManager.ActiveStateManager.Altitude < alt)
        {
            Level.ActiveLevel.ActiveAircraft.goEngineManager[1].FireEngine(0.15f);
            Level.ActiveLevel.ActiveAircraft.goEngineManager[0].FireEngine(0.15f);
            return true;
        }
        else
            return false;
    }
}
