/*
 * A level step accomplished once more than the given wait, measured in Time.time seconds, has
 * passed since initTime.
 */
using UnityEngine;

public class LevelStep_Wait : LevelStep
{

    float waitTime;

    public LevelStep_Wait(float wait)
    {
        waitTime = wait;
    }

    public override bool isAccomplished()
    {
        return Time.time - initTime > waitTime;
    }
}
