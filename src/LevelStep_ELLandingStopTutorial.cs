using System;
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step di attesa landing con target
/// </summary>
public class LevelStep_ELLandingStopTutorial : LevelStep
{
    //Target per cui attendere il landing
    string target;

    public LevelStep_ELLandingStopTutorial(TextMessageEntity me, string _target, TextMessagePool solicit = null) :
        base(me, "0_Gear_And_AirBrakeBR", "brake", solicit)
    {
        target = _target;
    }

    public LevelStep_ELLandingStopTutorial(TextMessageEntity me, string _target, string tutorialTarget, string tutorialVerb = null, TextMessagePool solicit = null) :
        base(me, tutorialTarget, tutorialVerb, solicit)
    {
        target = _target;
    }

    /// <summary>
    /// Attende l'atterraggio di LA su AIRBASE/CARRIER
    /// </summary>
    /// <returns></returns>
    public override bool isAccomplished()
    {
        return (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR) && Level.ActiveLevel.ActiveAircraft.AtterratoIn.Equals(target);
    }
}
