/*
 * A level step that never reports itself accomplished.
 */
using UnityEngine;

public class LevelStep_NeverEnd : LevelStep
{

    public LevelStep_NeverEnd() : base(null)
    {

    }

    public override bool isAccomplished()
    {
        return false;
    }

}
