/*
 * Scores the distance flown from the first update until the residual time runs out. The target is
 * raised with setNextTarget each time the distance beats it.
 */
using UnityEngine;

public class ChallengerController_Planing : ChallengerController {

    private bool started;

    public ChallengerController_Planing()
        : base()
    { }

    public override void Update() {
        // Only the first frame resets the shared distance counter, so distance counts from the
        // start of this challenge.
        if (!started) {
            StateManager.ActiveStateManager.distanceFlied = 0f;
            started = true;
            finalValue = 0;
        }

        if (started) {
            finalValue = StateManager.ActiveStateManager.distanceFlied;
            formatValue(finalValue, guiChallenger.currentValue);
            // A strict comparison, so merely equalling the target does not turn the value green.
            if (finalValue > currentTargetValue) {
                guiChallenger.currentValue.color = Color.green;
                setNextTarget(finalValue);
            }
        }


        if (getResidualTime() == 0)
            isCompleted = true;
        else
            base.Update();

    }
}
