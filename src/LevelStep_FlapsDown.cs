using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di tutorial per attesa spegnimento flap
/// </summary>
public class LevelStep_FlapsDown : LevelStep
{
    //True se l'util dello step è per il decollo (non viene fatta attendere in volo riconoscendolo)
    bool onlyForTakeOff;
    float minimumFlapAperture;

    public LevelStep_FlapsDown(TextMessageEntity _message, float _minimumFlapAperture, bool _onlyForTakeOff, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        onlyForTakeOff = _onlyForTakeOff;
        minimumFlapAperture = _minimumFlapAperture;
    }

    public override bool isAccomplished()
    {
        return Level.ActiveLevel.ActiveAircraft.Flaps > minimumFlapAperture || (onlyForTakeOff && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INVOLO);
    }
}
