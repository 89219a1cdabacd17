/*
 * Times a flight from one airport to another named airport. Init points navigation at the target
 * airport. Update then runs a clock that starts two seconds after Init and stops when the aircraft
 * lands there. The landing time becomes finalValue, and a lower time is better.
 */
using UnityEngine;

public class ChallengerController_Airport2Airport : ChallengerController {

    private bool takeoff = false;
    private bool landed = false;

    private Vector3 startPoint;

    private string targetAirport;
    /// <summary>
    /// The airport identifier is compared with the aircraft's landing place and passed to the
    /// airport lookup for the navigation target.
    /// </summary>
    public ChallengerController_Airport2Airport(string _targetAirport) {
        targetAirport = _targetAirport;
    }
    public override void Init(ChallengerBase _challenger)
    {
        // Set before base.Init, so the first target is chosen with lower-is-better rules.
        greatesIsBetter = false;
        base.Init(_challenger);
        startPoint = aircraft.transform.position;

        NavigationManager.SetMissionTarget(new RoutePoint(MngMain.getAirport(targetAirport)));
        
    }

    public override void Update()
    {
        // The two-second offset matches the one in getResidualTime. Until then neither branch
        // counts, and the last branch stays false because finalValue is 0.
        if (!takeoff && Time.time > startTime + 2)
        {
            float value = Time.time - startTime - 2;
            formatValue(value, guiChallenger.currentValue);

            if (aircraft.Stato == eAereoState.INVOLO)
            {
                // Shows the elapsed time at the moment of takeoff in the secondary label.
                formatValue(value, guiChallenger.addValue);

                takeoff = true;
            }
            else
            {
                base.Update();
            }
        }
        else if (takeoff && !landed)
        {
            float value = Time.time - startTime - 2;
            formatValue(value, guiChallenger.currentValue);

            if (aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR)
            {
                // A landing at any other airport doesn't stop the clock, and the countdown keeps
                // running.
                if (aircraft.AtterratoIn.Equals(targetAirport))
                {
                    finalValue = value;
                    if (finalValue <= currentTargetValue)
                    {
                        guiChallenger.currentValue.color = Color.green;
                    }
                    else
                    {
                        guiChallenger.currentValue.color = Color.red;
                    }

                    landed = true;
                }
                else
                {
                    base.Update();
                }
            }
            else
            {
                base.Update();
            }
        }
        else if (Time.time > finalValue + startTime + 2)
        {
            isCompleted = true;
        }
    }
}
