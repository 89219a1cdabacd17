/*
 * Measures the ground distance needed to take off and climb a fixed height. The run starts when
 * speed first exceeds 1, which records the starting altitude and resets the distance counter. The
 * distance is then shown every frame until the aircraft is in flight 914.4 units above that start.
 * Completion follows four seconds later, and lower distances are better.
 */
using UnityEngine;

public class ChallengerController_FastTakeoff : ChallengerController {

    private float startY;
    private bool started = false;
    private bool takeoff = false;

    private float takeoffTime;

    public override void Init(ChallengerBase _challenger)
    {
        greatesIsBetter = false;
        base.Init(_challenger);
    }

    public override void Update()
    {
        if (!started && StateManager.ActiveStateManager.Speed > 1)
        {
            startY = StateManager.ActiveStateManager.AircraftPosition.y;
            StateManager.ActiveStateManager.distanceFlied = 0;
            started = true;
            finalValue = 0;
        }

        if (started && !takeoff)
        {
            // Keeps the score live while rolling and climbing. Once takeoff is set, the value
            // stops changing.
            finalValue = StateManager.ActiveStateManager.distanceFlied;
            formatValue(finalValue, guiChallenger.currentValue);
        }

        if (started && !takeoff && aircraft.Stato == eAereoState.INVOLO)
        {
            // Height is measured relative to the altitude recorded at start, not absolute
            // altitude.
            if (StateManager.ActiveStateManager.AircraftPosition.y - startY >= 914.4f)//3000 feet
            {
                takeoff = true;
                takeoffTime = Time.time;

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

        if (takeoff && Time.time > takeoffTime + 4)
        {
            isCompleted = true;
        }

        // The countdown stops once the climb is reached, so it can't fail a run that already
        // ended.
        if (!takeoff)
        {
            base.Update();
        }

    }
}
