using UnityEngine;

/// <summary>
/// Esegue una qualsiasi funzione senza necessità di attendere che termini
/// </summary>
public class LevelStep_Do : LevelStep
{
    public delegate void StepAction();
    private StepAction action;

    public LevelStep_Do(StepAction _action)
        : base(null)
    {
        action = _action;
    }

    override public void Init()
    {
        action();
    }
}
