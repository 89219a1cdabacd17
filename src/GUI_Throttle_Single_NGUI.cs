/*
 * Throttle slider for one engine, chosen by EngineIndex. The slider sets a local target Potenza
 * (squared when the throttle is exponential, or reverse thrust from the secondary zone). Update
 * eases that engine's requested power toward the target, unless speed autopilot is on.
 * setByCurrentState loads the slider from the engine's requested power on start and re-enable, and
 * OnDisable writes any remaining target straight away.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GUI_Throttle_Single_NGUI : MonoBehaviour {

    /// <summary>
    /// Index of the engine whose throttle position and requested power this slider reads and
    /// writes.
    /// </summary>
    public int EngineIndex;
	private float Potenza;
	private bool ExponentialAction;
    private SingleControlManager_SliderZoneAutoReturn slider;

	void Awake(){
		ExponentialAction = Level.ActiveLevel.ActiveAircraft.ExponentialThrottle;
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
		// Update no longer eases once disabled, so a target more than 0.001 away is set directly.
		if (Mathf.Abs(InputManager.ActiveInputManager.getEngineRequestPower(EngineIndex) - Potenza) > 0.001f) {
			InputManager.ActiveInputManager.SetEngineRequestPower(EngineIndex,Potenza);
		}
	}
	
	public void setByCurrentState(){
		Potenza = InputManager.ActiveInputManager.getEngineRequestPower(EngineIndex);
		if (ExponentialAction) {
            // The square root inverts the squaring in OnSliderChange; requested power 0.36 puts
            // the slider at 0.6.
            slider.PrimaryZoneValue = Mathf.Sqrt(Potenza);
		} else {
			slider.PrimaryZoneValue = Potenza;
		}	
	}

    public void OnSliderChange() {
        // Only this engine's throttle position is set, from the slider's position.
        InputManager.ActiveInputManager.SetEngineThrootlePosition(EngineIndex,slider.getNGUISlidePosition());
        // In the reverse zone the target is PotenzaInversori times the zone value, and it drops to
        // zero when the aircraft cannot use reversers; the shared Inversori value is set either
        // way.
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
                // Rounded to three decimals; e.g. slider 0.8 gives 0.64 in exponential mode and
                // 0.8 otherwise.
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
            // Under speed autopilot the slider eases toward the input manager's shared Potenza,
            // not this engine's requested power, at 0.5 × deltaTime of the gap.
            slider.PrimaryZoneValue = Mathf.Lerp(slider.PrimaryZoneValue, InputManager.ActiveInputManager.Potenza, Time.deltaTime * 0.5f);
        } else {
            // On the ground with the slider left in the reverse zone but Inversori at zero,
            // OnSliderChange is rerun to reapply the slider.
            if(InputManager.ActiveInputManager.Inversori == 0f && slider.SecondaryZoneValue > 0f && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA){
                this.OnSliderChange();
            }
			// Gaps up to 0.001 are ignored, and gaps under 0.01 snap to the target. Otherwise
			// power moves 2 × deltaTime of the gap, e.g. a gap of 0.3 at 50 fps moves 0.012.
			if (Mathf.Abs(InputManager.ActiveInputManager.getEngineRequestPower(EngineIndex) - Potenza) > 0.001f) {
                if (Mathf.Abs(InputManager.ActiveInputManager.getEngineRequestPower(EngineIndex) - Potenza) < 0.01f) {
                    InputManager.ActiveInputManager.SetEngineRequestPower(EngineIndex, Potenza);
                } else {
				    InputManager.ActiveInputManager.SetEngineRequestPower(EngineIndex,Mathf.Lerp(InputManager.ActiveInputManager.getEngineRequestPower(EngineIndex),Potenza,Time.deltaTime *2f));
                }
			}
        }
    }
}
