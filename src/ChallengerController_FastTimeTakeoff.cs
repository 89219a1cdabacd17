/*
 * Times how long it takes, counted from two seconds after Init, to be airborne and 1066.8 units
 * above the starting position. That time becomes finalValue, lower is better, and the countdown
 * runs until it is reached.
 */
using UnityEngine;

public class ChallengerController_FastTimeTakeoff : ChallengerController {

    private bool takeoff = false;

    private Vector3 startPoint;
    public override void Init(ChallengerBase _challenger)
    {
        greatesIsBetter = false;
        base.Init(_challenger);
        startPoint = aircraft.transform.position;
    }

    public override void Update()
    {
        if (!takeoff && Time.time > startTime + 2)
        {
            float value = Time.time - startTime - 2;

            formatValue(value, guiChallenger.currentValue);

            if (aircraft.Stato == eAereoState.INVOLO)
            {
                // Height is taken from the transform relative to the position saved in Init.
                if (aircraft.transform.position.y - startPoint.y >= 1066.8f)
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

                    takeoff = true;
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
