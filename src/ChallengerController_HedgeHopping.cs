/*
 * Scores the closest distance the aircraft gets to the challenge's target object before its first
 * ground contact, lower being better. The best distance is shown as it improves. The first ground
 * contact freezes it as finalValue, and landing at the scenario airport completes the run. The
 * countdown runs every frame.
 */
using UnityEngine;

public class ChallengerController_HedgeHopping : ChallengerController {

    private bool alreadyTouch = false;
    /// <summary>
    /// Starting at 500 means distances of 500 or more are never shown. If the aircraft never gets
    /// closer, the frozen score is 500.
    /// </summary>
    private float best = 500;
    public override void Init(ChallengerBase _challenger)
    {
        greatesIsBetter = false;
        base.Init(_challenger);

        if (!guiChallenger.currentValue.text.Equals(string.Empty))
        {
            guiChallenger.currentValue.text = string.Empty;
        }
    }

    public override void Update()
    {
        if (!alreadyTouch)
        {
            // Stays 9999 when no target object exists, so that frame can't improve the best
            // distance.
            float lastDistance = 9999;
            if (ChallengerObjectTarget.instance != null)
            {
                lastDistance = Vector3.Distance(ChallengerObjectTarget.instance.transform.position, aircraft.transform.position);
            }
            if (lastDistance < best)
            {
                best = lastDistance;
                formatValue(lastDistance, guiChallenger.currentValue);
            }


            // Only the first ground contact counts; alreadyTouch stops further updates to the
            // score.
            if (aircraft.Stato == eAereoState.ATERRA)
            {
                alreadyTouch = true;
                finalValue = best;
                if (finalValue <= currentTargetValue)
                {
                    guiChallenger.currentValue.color = Color.green;
                }
                else
                {
                    guiChallenger.currentValue.color = Color.red;
                }
            }
        }
        // Completion depends only on landing at the scenario airport, whether or not the aircraft
        // has already touched the ground.
        if (aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR)
        {
            if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent))
            {
                isCompleted = true;
            }
        }
        base.Update();
    }
}
