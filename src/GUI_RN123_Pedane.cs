/*
 * Switch for one of two aircraft options: A when Anteriore is true, B otherwise. Toggling writes
 * the option to the input manager. Each UpdateEvery call reconciles the switch with the stored
 * value; on a mismatch the switch is reset, a fail sound plays and the Fail widget blinks for 10
 * calls. The label blinks while the matching model animation plays, and otherwise shows the option
 * state.
 */
using UnityEngine;

public class GUI_RN123_Pedane : UpdateEveryBase {

    public bool Anteriore;
    public AudioClip soundFails;

    UIWidget label, fail;
    public Color colorOn, colorOff, failColorOn;
    SingleControlManager_Switch scmSwitch;

    /// <summary>
    /// Routes reads and writes to option A or B, so the rest of the class handles both the same
    /// way.
    /// </summary>
    private bool InputManagerValue {
        get {
            return Anteriore ? InputManager.ActiveInputManager.isAircraftOptionAOn : InputManager.ActiveInputManager.isAircraftOptionBOn;
        }
        set {
            if (Anteriore) {
                InputManager.ActiveInputManager.setAircraftOptionA(value);
            } else {
                InputManager.ActiveInputManager.setAircraftOptionB(value);
            }
        }
    }

    void Awake() {
        scmSwitch = GetComponent<SingleControlManager_Switch>();
        label = scmSwitch.transform.Find("label").GetComponent<UIWidget>();
        fail = scmSwitch.transform.Find("Fail").GetComponent<UIWidget>();
    }

    protected override void OnEnable() {
        base.OnEnable();

        // Resyncs on enable because the stored option can differ from the switch left at disable.
        scmSwitch.Checked = InputManagerValue;
    }

    void OnSwitch(bool value) {
        InputManagerValue = value;
    }

    bool lampeggio;
    int lastFail;
    protected override void UpdateEvery() {
        // A mismatch means the stored option did not take the switch's value, so the switch is
        // forced back and the failure is signalled.
        if (scmSwitch.Checked != InputManagerValue) {
            scmSwitch.Checked = InputManagerValue;
            label.audio.clip = soundFails;
            label.audio.Play();
            lastFail = 10;
        }
        // lastFail counts down one per call, so the Fail blink lasts 10 calls after each mismatch.
        if (lastFail > 0) {
            lastFail--;
            fail.color = lampeggio ? failColorOn : colorOff;
        } else {
            fail.color = colorOff;
        }
        // "nose" is watched for option A and "pedana" for option B.
        if (Level.ActiveLevel.ActiveAircraft.goModel.animation.IsPlaying(Anteriore ? "nose" : "pedana")) {
            label.color = lampeggio ? colorOn : colorOff;
        } else {
            label.color = InputManagerValue ? colorOn : colorOff;
        }
        // The phase flips on every call, so the blink rate follows how often UpdateEvery runs.
        lampeggio = !lampeggio;
    }
}
