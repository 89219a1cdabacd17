/*
 * Scores the distance flown, failing the run if the aircraft stays above a fixed altitude or over
 * the sea for more than 4 seconds. Entering an invalid position turns the value red and starts a
 * timer. Leaving it again clears the timer. The challenge completes when the residual time reaches
 * zero.
 */
using UnityEngine;

public class ChallengerController_LowFly : ChallengerController {

    private bool invalidFly;
    private float invalidFlyStartTime;

    public ChallengerController_LowFly()
        : base()
    { }

    private bool IsInInvalidPosition() {
        // Either condition alone counts as invalid.
        bool inInvalidPos = StateManager.ActiveStateManager.Altitude > 91.440f || (StateManager.ActiveStateManager.IsOverSea);
        if (inInvalidPos)
            Debug.Log(StateManager.ActiveStateManager.Altitude);
        return inInvalidPos;
    }

    public override void Update() {
        finalValue = StateManager.ActiveStateManager.distanceFlied;
        formatValue(finalValue, guiChallenger.currentValue);

        // The timer starts only on the frame the aircraft first enters an invalid position, not on
        // every frame it stays there.
        if (IsInInvalidPosition() && !invalidFly) {
            invalidFly = true;
            invalidFlyStartTime = Time.time;
            guiChallenger.currentValue.color = Color.red;
        }

        // After 4 invalid seconds the game ends. The message names altitude if the aircraft is
        // still too high, and the sea otherwise.
        if (invalidFly && (Time.time - invalidFlyStartTime > 4))
            if (StateManager.ActiveStateManager.Altitude > 91.440f)
                Level.ActiveLevel.GameOver(Localization.Get("challenge_failfor_toohigh"));
            else
                Level.ActiveLevel.GameOver(Localization.Get("challenge_failfor_oversea"));


        // Returning to a valid position before the 4 seconds end cancels the pending failure and
        // restores the white colour.
        if ((invalidFly) && (!IsInInvalidPosition())) {
            invalidFly = false;
            guiChallenger.currentValue.color = Color.white;
        }

        if (getResidualTime() == 0)
            isCompleted = true;
        else
            base.Update();
    }
}
