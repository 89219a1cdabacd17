/*
 * Scores the time from start until the aircraft stops inside the stop zone at the scenario
 * airport; a shorter time is better. While running, the shown time includes the same 2-second
 * offset used by the other landing challenges. Once stopped, the value is frozen and coloured
 * against the target.
 */
using UnityEngine;

public class ChallengerController_StopHere : ChallengerController {

    
    private bool landed;

    public ChallengerController_StopHere()
        : base()
    { }

    public override void Init(ChallengerBase _challenger) {
        greatesIsBetter = false;
        base.Init(_challenger);
    }

    public override void Update() {
        if (!landed) {
            // The elapsed time plus a fixed 2 seconds.
            float value = Time.time - startTime + 2;
            formatValue(value, guiChallenger.currentValue);

            // All three conditions must hold on the same frame: inside the zone, stopped, and at
            // the scenario airport. Otherwise the base Update continues.
            if (StopZoneDetector.aircraftIsInside) {
                if ((aircraft.Stato == eAereoState.ATTERRATOBASE || (aircraft.Stato == eAereoState.ATTERRATOHANGAR))) {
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
                } else {
                    base.Update();
                }
            } else {
                base.Update();
            }
        } else {
            // finalValue + startTime + 2 equals the stop time plus 4 seconds, because finalValue
            // already holds the stop time minus startTime plus 2. So completion comes 4 seconds
            // after stopping.
            if (Time.time > finalValue + startTime + 2)
                isCompleted = true;
        }
    }


}
