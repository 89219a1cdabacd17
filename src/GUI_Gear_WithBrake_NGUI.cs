/*
 * Gear lever on a combined slider-and-switch control, with the same rules as the plain gear
 * switch. The checked state mirrors gear down or lowering. A toggle in flight starts the gear
 * animation when allowed; otherwise the toggle is reverted and the GearFailAudio child sound
 * plays.
 */
using UnityEngine;

public class GUI_Gear_WithBrake_NGUI : MonoBehaviour {
    AudioSource gearAudioFail;
    SingleControlManager_Slider_And_Switch control_switch;
	
	private void Awake(){
		control_switch = GetComponent<SingleControlManager_Slider_And_Switch>();
        gearAudioFail = transform.Find("GearFailAudio").GetComponent<AudioSource>();
	}
	
	private void Start() {
        control_switch.Checked = (InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN || InputManager.ActiveInputManager.StatoLandingGear == eGearState.TODOWN);
	}

	private void OnEnable(){
		// Re-enabling resyncs only after the control reports it is initialised; the first sync
		// happens in Start.
		if (control_switch.Inizialized) {
            control_switch.Checked = (InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN || InputManager.ActiveInputManager.StatoLandingGear == eGearState.TODOWN);
		}
	}

	private void OnSwitch(){
		if (InputManager.ActiveInputManager.StatoAereo == eAereoState.INVOLO && ((InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP && StateManager.ActiveStateManager.Speed < 150f) || InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN)) {
			if (InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP) {
                InputManager.ActiveInputManager.AnimLandingGearDown();
            } else {
                InputManager.ActiveInputManager.AnimLandingGearUp();
            }
        } else {
			// The GearLimit notice is shown only when the refusal is due to speed.
			if(InputManager.ActiveInputManager.StatoAereo == eAereoState.INVOLO && InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP && StateManager.ActiveStateManager.Speed >= 150f){
				Level.ActiveLevel.showGenericInfoEvidence("GearLimit");
			}
            // The switch goes back to its previous position because the gear state did not change.
            control_switch.Checked = !control_switch.Checked;
            gearAudioFail.Play();
        }
	}
}
