/*
 * Measures the ground distance from the moment the aircraft first moves faster than 1 until it is
 * in flight. Turning more than 90 degrees off the starting heading ends the game. Once airborne,
 * the colour shows whether the distance reached the target, and the challenge completes 4 seconds
 * later.
 */
using UnityEngine;

public class ChallengerController_LateTakeoff : ChallengerController {

    private float startHeading;

    private bool started;
    private bool takeoff;
    private float takeoffTime;


    public ChallengerController_LateTakeoff()
        : base()
    { }




    public override void Update() {
        if (!started) {
            if (StateManager.ActiveStateManager.Speed > 1f) {
                StateManager.ActiveStateManager.distanceFlied = 0f;
                // DeltaAngle wraps angles, so the added 360 does not change the heading comparison
                // below.
                startHeading = aircraft.transform.localEulerAngles.y + 360;
                started = true;
            }
        }

        // While rolling, the shown value is the distance since the run started.
        if (started) {
            if (!takeoff) {
                finalValue = StateManager.ActiveStateManager.distanceFlied;
                formatValue(finalValue, guiChallenger.currentValue);
                if (finalValue >= currentTargetValue) {
                    guiChallenger.currentValue.color = Color.green;
                    setNextTarget(finalValue);
                }
                if (Mathf.Abs(Mathf.DeltaAngle(aircraft.transform.localEulerAngles.y, startHeading)) > 90) {
                    Level.ActiveLevel.GameOver(Localization.Get("challenge_failfor_heading"));
                }

            }
        }

        // This runs only on the first frame that reports the in-flight state; the takeoff time
        // then starts the 4-second countdown.
        if ((started) && (!takeoff) && (aircraft.Stato == eAereoState.INVOLO)) {
            takeoff = true;
            takeoffTime = Time.time;
            if (finalValue >= currentTargetValue)
                guiChallenger.currentValue.color = Color.green;
            else
                guiChallenger.currentValue.color = Color.red;
        }

        if (takeoff)
            if (Time.time > takeoffTime + 4)
                isCompleted = true;
        // The base Update is skipped once airborne, leaving only the countdown.
        if (!takeoff)
            base.Update();
    }

}
