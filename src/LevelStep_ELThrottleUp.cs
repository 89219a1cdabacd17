using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di attesa throttle up sopra una certa soglia
/// </summary>
public class LevelStep_ELThrottleUp : LevelStep
{
    //Percentuale di throttle percui attendere il throttle
    float PotenzaTarget;

    public LevelStep_ELThrottleUp(TextMessageEntity me, float _PotenzaTarget, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicit = null) :
        base(me, _tutorialControlName, _tutorialVerb, _solicit)
    {
        PotenzaTarget = _PotenzaTarget;
    }

    public override bool isAccomplished()
    {
        return (InputManager.ActiveInputManager.Potenza >= PotenzaTarget);
    }
}
