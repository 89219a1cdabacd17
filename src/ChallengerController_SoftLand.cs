/*
 * Scores the descent rate at the moment of touchdown; a lower rate is better. Before touchdown the
 * value display is kept empty. The challenge completes once the aircraft stops at the scenario
 * airport.
 */
using UnityEngine;

public class ChallengerController_SoftLand : ChallengerController {

    private bool alreadyTouch;

    public ChallengerController_SoftLand()
        : base()
    { }

    public override void Init(ChallengerBase _challenger) {
        greatesIsBetter = false;
        base.Init(_challenger);
    }

    public override void Update() {
        if (!alreadyTouch) {
            if (aircraft.Stato == eAereoState.ATERRA) {
                // VerticalSpeed is negative when descending, so its negation gives a positive
                // descent rate. For example, -3 becomes 3.
                finalValue = -StateManager.ActiveStateManager.VerticalSpeed;
                alreadyTouch = true;
                formatValue(finalValue, guiChallenger.currentValue);
                if (finalValue <= currentTargetValue)
                    guiChallenger.currentValue.color = Color.green;
                else
                    guiChallenger.currentValue.color = Color.red;
            } else {
                // The text is only written when it is not already empty.
                if (!guiChallenger.currentValue.text.Equals(string.Empty))
                    guiChallenger.currentValue.text = string.Empty;
            }

        }

        // Completion checks only the stop location, independent of whether a touchdown was
        // recorded; the base Update still runs on every frame.
        if (aircraft.Stato == eAereoState.ATTERRATOBASE || (aircraft.Stato == eAereoState.ATTERRATOHANGAR))
            if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent))
                isCompleted = true;

        base.Update();
    }
}
