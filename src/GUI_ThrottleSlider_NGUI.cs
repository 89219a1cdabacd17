/*
 * Throttle slider for all engines. The slider sets a local target Potenza (squared for an
 * exponential throttle, or reverse thrust from the secondary zone). Update eases the input
 * manager's shared Potenza toward that target, unless speed autopilot is on, in which case the
 * slider follows the input manager instead. setByCurrentState loads the slider on start and
 * re-enable, and OnDisable pushes any remaining target at once.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GUI_ThrottleSlider_NGUI : MonoBehaviour {
	private float Potenza;
	private bool ExponentialAction;
    private SingleControlManager_SliderZoneAutoReturn slider;
	private bool lockOnChange;

	void Awake(){
		this.ExponentialAction = Level.ActiveLevel.ActiveAircraft.ExponentialThrottle;
		slider = GetComponent<SingleControlManager_SliderZoneAutoReturn>();
	}

	void Start(){
		setByCurrentState();
	}
	
	public void OnEnable() {
		if (slider.Inizialized) {
			setByCurrentState();
		}
	}
	
	public void OnDisable() {
		// The easing in Update stops when disabled, so the target is applied directly here.
		if (Mathf.Abs(InputManager.ActiveInputManager.Potenza - Potenza) > 0.001f) {
			InputManager.ActiveInputManager.Potenza = Potenza;
		}
	}
	
	public void setByCurrentState(){
		// lockOnChange makes OnSliderChange return early while the slider is being set from the
		// stored power, so loading cannot overwrite Potenza.
		lockOnChange = true;
		Potenza = InputManager.ActiveInputManager.Potenza;
		if (ExponentialAction) {
            // The square root undoes the squaring in OnSliderChange: power 0.25 puts the slider at
            // 0.5, and 0.5 × 0.5 gives back 0.25.
            slider.PrimaryZoneValue = Mathf.Sqrt(Potenza);
		} else {
			slider.PrimaryZoneValue = Potenza;
		}	
		lockOnChange = false;
	}

    public void OnSliderChange() {
		if(lockOnChange) return;
        // Engine indexes 0 to 3 all get the same throttle position from this one slider.
        for (int i = 0; i < 4; i++) {
            InputManager.ActiveInputManager.SetEngineThrootlePosition(i,slider.getNGUISlidePosition());
        }
        // The secondary zone is reverse thrust: PotenzaInversori times its value, or zero power
        // with reversers off when the aircraft cannot use them.
        if (slider.SecondaryZoneValue > 0f) {
            if (Level.ActiveLevel.ActiveAircraft.canUseInversor()) {
                Potenza = Level.ActiveLevel.ActiveAircraft.PotenzaInversori * (slider.SecondaryZoneValue);
				InputManager.ActiveInputManager.Inversori = slider.SecondaryZoneValue;
			} else {
				Potenza = 0f;
				InputManager.ActiveInputManager.Inversori = 0f;
			}
		} else {
			InputManager.ActiveInputManager.Inversori = 0f;
			if (ExponentialAction) {
                // Rounded to three decimals; e.g. slider 0.7 gives 0.49 in exponential mode and
                // 0.7 otherwise.
                Potenza = Mathf.Round(slider.PrimaryZoneValue * slider.PrimaryZoneValue * 1000) / 1000;
			} else {
                Potenza = Mathf.Round(slider.PrimaryZoneValue * 1000) / 1000;
			}
		}
    }
	
	void Update () {
		if (Master.Paused) {
			return;
		}
        if (InputManager.ActiveInputManager.isAutoPilot_SPD_On) {
            // With speed autopilot on, the slider moves 0.5 × deltaTime of the gap toward the
            // autopilot's power each frame.
            slider.PrimaryZoneValue = Mathf.Lerp(slider.PrimaryZoneValue, InputManager.ActiveInputManager.Potenza, Time.deltaTime * 0.5f);
        } else {
            // On the ground, with the slider still in the reverse zone but Inversori at zero,
            // OnSliderChange is rerun to reapply the slider.
            if(InputManager.ActiveInputManager.Inversori == 0f && slider.SecondaryZoneValue > 0f && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA){
                this.OnSliderChange();
            }
            // Gaps up to 0.001 are left alone and gaps under 0.01 snap to the target. Larger gaps
            // close by 2 × deltaTime of the gap, e.g. a gap of 0.5 at 60 fps moves about 0.017.
            if (Mathf.Abs(InputManager.ActiveInputManager.Potenza - Potenza) > 0.001f) {
                if (Mathf.Abs(InputManager.ActiveInputManager.Potenza - Potenza) < 0.01f) {
                    InputManager.ActiveInputManager.Potenza = this.Potenza;
                } else {
				    InputManager.ActiveInputManager.Potenza = Mathf.Lerp(InputManager.ActiveInputManager.Potenza,Potenza,Time.deltaTime *2f);
                }
			}
        }
    }
}
