/*
 * Completes only while none of engines 0 to 3 is Started, so a single started engine keeps it
 * open. It reads those four indexes directly and adds no hints.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EnginesNoStart : LevelStep
{
    TextMessagePool noPower;
	public LevelStep_EnginesNoStart (TextMessageEntity _message) : base (_message)
	{

	}

    public override bool isAccomplished()
    {
        bool state = Level.ActiveLevel.ActiveAircraft.goEngineManager[0].CurrentEngineState == Engine.EngineState.Started ||
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[1].CurrentEngineState == Engine.EngineState.Started ||
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[2].CurrentEngineState == Engine.EngineState.Started ||
                        Level.ActiveLevel.ActiveAircraft.goEngineManager[3].CurrentEngineState == Engine.EngineState.Started;
        return !state;
    }
}
