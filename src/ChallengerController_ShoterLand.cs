/*
 * Scores the rollout distance from first touchdown until the aircraft stops at the scenario
 * airport; a smaller distance is better. The distance counter is reset on touchdown. When the
 * aircraft stops at the right airport, the value is frozen and coloured against the target, and
 * the challenge completes 2 seconds later.
 */
using UnityEngine;

public class ChallengerController_ShoterLand : ChallengerController {

    private bool alreadyTouch;
    private bool stopped;
    private float stoppedTime;

    public ChallengerController_ShoterLand()
        : base()
    { }

    public override void Init(ChallengerBase _challenger) {
        // Set before base.Init so the base setup sees that lower values win.
        greatesIsBetter = false;
        base.Init(_challenger);
    }

    public override void Update() {
        if (!alreadyTouch) {
            if (aircraft.Stato == eAereoState.ATERRA) {
                // Zeroing the shared counter here makes the shown value count from the touchdown
                // point.
                StateManager.ActiveStateManager.distanceFlied = 0f;
                alreadyTouch = true;
            }
        }

        if (alreadyTouch && !stopped) {
            float value = StateManager.ActiveStateManager.distanceFlied;
            formatValue(value, guiChallenger.currentValue);
            if ((aircraft.Stato == eAereoState.ATTERRATOBASE || (aircraft.Stato == eAereoState.ATTERRATOHANGAR))) {
                // Stopping at any other airport keeps the value running and the challenge open.
                if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent)) {
                    stopped = true;
                    finalValue = value;
                    if (finalValue <= currentTargetValue)
                        guiChallenger.currentValue.color = Color.green;
                    else
                        guiChallenger.currentValue.color = Color.red;
                    stoppedTime = Time.time;
                }


            }

        }

        // The base Update stops once the result is frozen, leaving only the 2-second wait.
        if (stopped)
            if (Time.time > stoppedTime + 2.0f)
                isCompleted = true;

        if (!stopped)
            base.Update();
    }
}
