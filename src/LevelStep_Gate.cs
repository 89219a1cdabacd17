/*
 * A level step that stays unaccomplished until other code calls Pass, and stays accomplished after
 * that.
 */
using UnityEngine;

public class LevelStep_Gate :LevelStep
{

    public GameObject TargetGO;
    bool Accomplished;

    public void Pass()
    {
        Accomplished = true;
    }

    public override bool isAccomplished()
    {
        return Accomplished;
    }

}
