/*
 * A level step accomplished once the level's LevelTime reaches the given time, whenever the step
 * began.
 */
using UnityEngine;

public class LevelStep_WaitMoment : LevelStep
{
    private float targetTime;
    public LevelStep_WaitMoment(float time)
    {
        targetTime = time;
    }

    public override bool isAccomplished()
    {
        return Level.ActiveLevel.LevelTime >= targetTime;
    }
}
