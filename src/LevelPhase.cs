/*
 * A list of level steps that stamps its phase id on each step passed to its own Add.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPhase : List<LevelStep>
{
    private int levelPhaseID;

    public LevelPhase(int _id)
    {
        this.levelPhaseID = _id;
    }

    /// <summary>
    /// Hides List.Add instead of overriding it, so a step added through a List&lt;LevelStep&gt;
    /// reference keeps its old phase id.
    /// </summary>
    public new LevelStep Add(LevelStep step)
    {
        step.levelPhaseID = this.levelPhaseID;
        base.Add(step);

        return step;
    }
}
