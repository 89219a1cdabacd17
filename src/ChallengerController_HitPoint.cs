/*
 * Scores how far from the challenge's target object the aircraft first touches the ground, lower
 * being better. The live distance is shown only within 500 units. The first ground contact freezes
 * the distance as finalValue whatever it is, and the run completes on landing at the scenario
 * airport.
 */
using UnityEngine;

public class ChallengerController_HitPoint : ChallengerController {

    private bool alreadyTouch=false;
    public override void Init(ChallengerBase _challenger)
    {
        greatesIsBetter = false;
        base.Init(_challenger);
        
    }

    public override void Update()
    {

        if (!alreadyTouch)
        {
            // Stays 9999 when no target object exists, so a touchdown without one scores 9999.
            float dinstance = 9999;
            if (ChallengerObjectTarget.instance != null)
            {
                dinstance = Vector3.Distance(ChallengerObjectTarget.instance.transform.position, aircraft.transform.position);
            }

            // Inside 500 units the label follows the distance every frame; outside it the label is
            // blanked.
            if (dinstance < 500)
            {
                formatValue(dinstance, guiChallenger.currentValue);
                if (aircraft.Stato == eAereoState.ATERRA)
                {
                    alreadyTouch = true;
                    finalValue = dinstance;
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
            else
            {
                // Cleared only if not already empty, so the label isn't reassigned every frame.
                if (!guiChallenger.currentValue.text.Equals(string.Empty)) {
                    guiChallenger.currentValue.text = string.Empty;
                }
                // A touchdown far from the target still ends the attempt, and the label then shows
                // that distance.
                if (aircraft.Stato == eAereoState.ATERRA)
                {
                    alreadyTouch = true;
                    finalValue = dinstance;
                    formatValue(dinstance, guiChallenger.currentValue);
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
        }
        if (aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR)
        {
            if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent))
            {
                isCompleted = true;
            }
        }
        // The countdown keeps running even after touchdown, until the run completes.
        base.Update();
    }
}
