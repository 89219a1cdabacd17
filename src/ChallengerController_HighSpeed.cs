/*
 * Scores the top speed reached during the time limit, higher being better. Each new maximum is
 * shown and raises the medal target once it passes the current one. The run completes when the
 * remaining time reaches 0.
 */
using UnityEngine;

public class ChallengerController_HighSpeed : ChallengerController
{
    private bool stall = false;
    private float stallTime;

    public override void Update()
    {
        if (StateManager.ActiveStateManager.Speed > currentValue)
        {
            finalValue = currentValue = StateManager.ActiveStateManager.Speed;
            formatValue(finalValue, guiChallenger.currentValue);

            if (finalValue > currentTargetValue)
            {
                guiChallenger.currentValue.color = Color.green;
                setNextTarget(finalValue);
            }
        }

        // Completing at 0 skips base.Update, and with it the timer's failure path, for that frame.
        if (getResidualTime() == 0)
        {
            isCompleted = true;
        }
        else
        {
            base.Update();
        }
    }
}
