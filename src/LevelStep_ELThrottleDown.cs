using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di attesa throttle down sotto una certa soglia
/// </summary>
public class LevelStep_ELThrottleDown : LevelStep
{
    //Percentuale di throttle percui attendere il throttle
    float PotenzaTarget;
    public LevelStep_ELThrottleDown(TextMessageEntity me, float _PotenzaTarget, TextMessagePool _solicit) :
        base(me, "0_Throttle", "down", _solicit)
    {
        PotenzaTarget = _PotenzaTarget;
    }

    public override bool isAccomplished()
    {
        return (InputManager.ActiveInputManager.Potenza <= PotenzaTarget);
    }
}
