/*
 * Scores points collected along a path. Other code adds points through the static instance's
 * addPoint. Update animates the shown total up to the real one and ends the run when the aircraft
 * lands at the scenario airport. Higher is better, so greatesIsBetter keeps its default.
 */
using UnityEngine;

public class ChallengerController_FlyPath : ChallengerController {

    protected bool landed = false;
    protected float landTime;
    /// <summary>
    /// Set in Init so that code outside this class can reach the running challenge to add points; a
    /// newer run replaces it.
    /// </summary>
    public static ChallengerController_FlyPath instance;

    /// <summary>
    /// point is the real score; pointshowed is the value currently displayed while it catches up.
    /// </summary>
    protected float point = 0;
    protected float pointshowed = 0;

    protected string lastIncrement = string.Empty;

    public override void Init(ChallengerBase _challenger)
    {
        instance = this;
        base.Init(_challenger);
        formatValue(0, guiChallenger.currentValue);
    }

    public override void Update()
    {
        // Moves a fraction deltaTime * 3 of the gap each frame. Example: showing 0 with point 100
        // and a frame of 0.02 s moves 6% of the gap, to 6. Once the gap is under 1 it snaps to
        // point, and any drop also snaps, because the difference is then negative.
        float temp = Mathf.Lerp(pointshowed, point, Time.deltaTime * 3);
        if (point - temp < 1)
        {
            temp = point;
        }
        if (temp != pointshowed)
        {
            pointshowed = temp;
            formatValue(pointshowed, guiChallenger.currentValue);
            // The last increment stays visible while the count is still rising and clears when it
            // arrives.
            if (pointshowed < point)
            {
                guiChallenger.addValue.text = lastIncrement;
            }
            else
            {
                guiChallenger.addValue.text =string.Empty;
            }
        }
        if (!landed)
        {
            if (aircraft.Stato == eAereoState.ATTERRATOBASE || aircraft.Stato == eAereoState.ATTERRATOHANGAR)
            {
                if (aircraft.AtterratoIn.Equals(challenger.scenario.airportIdent))
                {
                    landTime = Time.time;
                    finalValue = point;
                    // Higher is better here, so meeting or passing the target counts as success.
                    if (finalValue >= currentTargetValue)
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
        else if (Time.time > landTime + 2)
        {
            isCompleted = true;
        }
    }
    /// <summary>
    /// Formats the increment with the challenge's formatter. The label jumps to the new total, and
    /// setNextTarget raises the medal target as thresholds are crossed.
    /// </summary>
    public virtual void addPoint(int newPoint)
    {
        lastIncrement = "+" + challenger.formatValue(newPoint);
        point += newPoint;
        formatValue(point, guiChallenger.currentValue);
        setNextTarget(point);
    }
}
