/*
 * A level step for a damaged gear: it is accomplished once the gear is no longer damaged or, when
 * tryingIsEnought is set, as soon as the gear state is UNLOCK.
 */
using UnityEngine;

public class LevelStep_GearRepair : LevelStep
{
    private bool tryingIsEnought;
    
    public LevelStep_GearRepair (TextMessageEntity _message, bool _tryingIsEnought, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base (_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        tryingIsEnought = _tryingIsEnought;
    }

    public override bool isAccomplished()
    {
        bool accomplish = false;
        // Example: with tryingIsEnought false, the step ends only when the gear damage clears,
        // whatever the gear state.
        accomplish = ((tryingIsEnought && Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UNLOCK) || !Level.ActiveLevel.ActiveAircraft.damageManager.gear.isCurrentyDamaged);

        return accomplish;
    }
}
