/*
 * Times a full circuit: climb to a fixed height above the starting position, then land and stop at
 * the scenario airport. A shorter time is better. The timer starts 2 seconds after startTime. When
 * the climb is reached, that time is shown in addValue as a split. The total is frozen on stopping
 * and coloured against the target.
 */
using UnityEngine;

public class ChallengerController_TakeOffAndLanding : ChallengerController {

    private bool takeoff;
    private bool landed;
    private Vector3 startPoint;

    public ChallengerController_TakeOffAndLanding()
        : base()
    { }

    public override void Init(ChallengerBase _challenger) {
        greatesIsBetter = false;
        base.Init(_challenger);
        // The required climb is measured as height gained over this starting position.
        startPoint = aircraft.transform.position;
    }


    public override void Update() {
        // During the first 2 seconds neither phase runs, so the base Update is not called.
        if (!takeoff && Time.time > startTime + 2) {
            float value = Time.time - startTime - 2;
            formatValue(value, guiChallenger.currentValue);

            if ((aircraft.Stato == eAereoState.INVOLO)) {
                if ((aircraft.transform.position.y - startPoint.y) >= 914.4f) {
                    // The elapsed time at the moment the climb is reached is kept in addValue as a
                    // split time.
                    formatValue(value, guiChallenger.addValue);
                    takeoff = true;

                } else {
                    base.Update();
                }
            } else {
                base.Update();
            }
        } else if (takeoff && !landed) {
            float value = Time.time - startTime - 2;
            formatValue(value, guiChallenger.currentValue);
            // Stopping counts only at the scenario airport; anywhere else the timer and the base
            // Update keep running.
            if ((aircraft.Stato == eAereoState.ATTERRATOBASE || (aircraft.Stato == eAereoState.ATTERRATOHANGAR)))
                if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent)) {
                    finalValue = value;
                    if (finalValue <= currentTargetValue)
                        guiChallenger.currentValue.color = Color.green;
                    else
                        guiChallenger.currentValue.color = Color.red;
                    landed = true;
                } else {
                    base.Update();
                }
            else
                base.Update();
        } else {
            // finalValue + startTime + 2 equals the landing time itself, because finalValue is the
            // landing time minus startTime minus 2. So completion follows on the first frame after
            // landing.
            if (Time.time > finalValue + startTime + 2)
                isCompleted = true;
        }
    }
}
