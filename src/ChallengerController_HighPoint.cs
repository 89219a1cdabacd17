/*
 * Scores the highest altitude reached, higher being better. Each new maximum updates finalValue
 * and, once past the target, moves the medal target up. A stall ends the game two seconds later,
 * and the run completes when the remaining time reaches 0.
 */
using UnityEngine;

public class ChallengerController_HighPoint : ChallengerController {
	private bool stall=false;
	private float stallTime;

    public override void Update()
    {
        if (!stall)
        {
            // currentValue starts at -1, so the first altitude reading always registers.
            if (StateManager.ActiveStateManager.Altitude > currentValue)
            {
                finalValue = currentValue = StateManager.ActiveStateManager.Altitude;
                formatValue(finalValue, guiChallenger.currentValue);

                if (finalValue > currentTargetValue)
                {
                    guiChallenger.currentValue.color = Color.green;
                    setNextTarget(finalValue);
                }
            }
        }
        if (!stall && aircraft.Stallo)
        {
            stall = true;
            stallTime = Time.time;
            guiChallenger.currentValue.color = Color.red;
        }
        // Checked every frame after a stall, so the game over is requested on each frame once the
        // two seconds pass.
        if (stall && Time.time > stallTime + 2)
        {
            Level.ActiveLevel.GameOver(Localization.Get("challenge_failfor_stall"));
        }
        // When the remainder is 0, base.Update is skipped, so its time-out failure isn't reached
        // that frame. With a time limit of 0 the remainder is at most -2, so this never completes
        // by time.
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
