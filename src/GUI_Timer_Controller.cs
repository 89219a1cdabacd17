/*
 * Fast-time button. When the level allows autopilot, a click sets Time.timeScale to 1 +
 * QualitySet.TimeMultiply and forces altitude and heading hold on, remembering their earlier
 * on/off states. A second click, disabling the component, or switching either hold off returns
 * time to 1 and restores those remembered states.
 */
using UnityEngine;

public class GUI_Timer_Controller : UpdateEveryBase
{
    public SingleControlManager_Hider FastTimerButtonHider;
    public GameObject FastTimerLed;

    /// <summary>
    /// Read only on enable, so later changes to the level's autopilot permission are not seen until
    /// the next enable.
    /// </summary>
    bool lastCanAutoPilot;

    protected override void OnEnable() {
        lastCanAutoPilot = Level.ActiveLevel.CanAutoPilot();

        // Enabling always starts at normal speed with the LED off, and the button is hidden when
        // autopilot is not allowed.
        Time.timeScale = 1;
        FastTimerLed.SetActive(false);

        FastTimerButtonHider.isHide = !lastCanAutoPilot;

        base.OnEnable();
    }

    protected override void OnDisable() {
        // Leaving while time is fast undoes the fast mode, so normal speed and the pilot's hold
        // states come back.
        if (Time.timeScale > 1) {
            Time.timeScale = 1;
            FastTimerLed.SetActive(false);
            InputManager.ActiveInputManager.setAutoPilot_ALT_On(lastALT);
            InputManager.ActiveInputManager.setAutoPilot_HDG_On(lastHDG);
        }

        base.OnDisable();
    }

    protected override void UpdateEvery() {
        if (Time.timeScale > 1) {
            // Fast time needs both holds on. If one is switched off, time is reset, and only a
            // hold that is still on is set back to its remembered state.
            if (!InputManager.ActiveInputManager.isAutoPilot_ALT_On || !InputManager.ActiveInputManager.isAutoPilot_HDG_On) {
                Time.timeScale = 1;
                FastTimerLed.SetActive(false);
                if (InputManager.ActiveInputManager.isAutoPilot_ALT_On) {
                    InputManager.ActiveInputManager.setAutoPilot_ALT_On(lastALT);
                }
                if (InputManager.ActiveInputManager.isAutoPilot_HDG_On) {
                    InputManager.ActiveInputManager.setAutoPilot_HDG_On(lastHDG);
                }
            }
        }
    }

    bool lastALT;
    bool lastHDG;
    public void OnAutoPilotClick() {
        if (!lastCanAutoPilot) return;
        // Any time scale other than exactly 1 is treated as fast and reset in the else branch.
        if (Time.timeScale == 1f && lastCanAutoPilot) {
            Time.timeScale = 1 + QualitySet.TimeMultiply;
            FastTimerLed.SetActive(true);

            lastALT = InputManager.ActiveInputManager.isAutoPilot_ALT_On;
            lastHDG = InputManager.ActiveInputManager.isAutoPilot_HDG_On;

            if (!lastALT)
                InputManager.ActiveInputManager.setAutoPilot_ALT_Value(StateManager.ActiveStateManager.Altitude / 0.3048f);
            InputManager.ActiveInputManager.setAutoPilot_ALT_On(true);

            if (!lastHDG)
                InputManager.ActiveInputManager.setAutoPilot_HDG_Value(StateManager.ActiveStateManager.AircraftEulerAngles.y);
            InputManager.ActiveInputManager.setAutoPilot_HDG_On(true);
        } else {
            Time.timeScale = 1;
            FastTimerLed.SetActive(false);
            // Restores the hold states saved when fast time started.
            InputManager.ActiveInputManager.setAutoPilot_ALT_On(lastALT);
            InputManager.ActiveInputManager.setAutoPilot_HDG_On(lastHDG);
        }
    }

}
