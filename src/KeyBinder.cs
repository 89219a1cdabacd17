/*
 * Turns keyboard keys into cockpit input: each KeyMapping pairs a key name with an action kind and
 * a target, and Update polls every mapping each frame. Depending on the kind, the key state goes
 * either into values on InputManager.ActiveInputManager or into the target UI control.
 * BuildHelpLabel must run before Update, because it resolves each key name to a KeyCode and caches
 * the target's UISlider or SingleControlManager, which Update reads. Awake calls it. It also
 * places a key-name label on each button, slider and switch target under HelpObjects, and holding
 * the help key shows those labels.
 */
using UnityEngine;

[System.Serializable]
public class KeyMapping{
	
	public enum KeyMappingType
	{
		Button,Slider,Brake,Rudder,Throotle,Flap,Gear,Switch
	}
    public string KeyCodeString;
    public KeyMappingType MapType;
    public GameObject target;
    public float value;
    public float progressionFactor = 0.1f;
	
	[HideInInspector]
    public KeyCode keyCode;
    [HideInInspector]
    public UISlider slider;
    [HideInInspector]
    public SingleControlManager button;
    [HideInInspector]
    public float multiply;
    public override string ToString ()
    {
        return string.Format ("[KeyMapping] {0} ({4}) {1} {2} {3}",KeyCodeString,MapType, target, value,keyCode);
    }
}

public class KeyBinder:MonoBehaviour
{
    public KeyMapping[] keyMapping;
    protected KeyCode keyCode;

    public GameObject HelpLabelReference;
    public GameObject HelpObjects;
    private KeyCode keyCodeHelp;


    /// <summary>
    /// Labels are built while HelpObjects is still active, then hidden until the help key is
    /// pressed.
    /// </summary>
    protected virtual void Awake(){
        BuildHelpLabel ();
		HelpObjects.SetActive(false);
    }

    public void BuildHelpLabel(){
        // Removes labels left by an earlier build before new ones are added.
        for (int i = 0; i < HelpObjects.transform.childCount; i++)
			GameObject.Destroy(HelpObjects.transform.GetChild(i).gameObject);
			
        foreach (KeyMapping k in keyMapping) {
            k.keyCode = InputKeys.getKeyCodeOf (k.KeyCodeString);
            if (k.MapType == KeyMapping.KeyMappingType.Slider)
                k.slider = k.target.GetComponent<UISlider> ();
            if (k.MapType == KeyMapping.KeyMappingType.Button)
                k.button = k.target.GetComponent<SingleControlManager> ();

            // Only these three kinds get a help label; brake, rudder, throttle, flap and gear
            // mappings get none.
            if (k.MapType == KeyMapping.KeyMappingType.Button || k.MapType == KeyMapping.KeyMappingType.Slider
            || k.MapType == KeyMapping.KeyMappingType.Switch) {
                GameObject hlp = NGUITools.AddChild (HelpObjects, HelpLabelReference);
                UILabel label = hlp.GetComponent<UILabel> ();
                UIAnchor anchor = hlp.GetComponent<UIAnchor> ();
                anchor.container = k.target;
                // Slider labels sit 128 pixels from the anchor along the fill direction, and on
                // the opposite side for a negative value. Horizontal sliders double the distance,
                // so a LeftToRight slider with value -1 gets an offset of (-256, 0, 0).
                if (k.MapType == KeyMapping.KeyMappingType.Slider) {
                    float offsetX = 128;
                    if (k.value < 0)
                        offsetX *= -1;
                    if (k.slider.fillDirection == UIProgressBar.FillDirection.BottomToTop)
                        anchor.relativePixelOffset = new Vector3 (0, offsetX, 0);
                    if (k.slider.fillDirection == UIProgressBar.FillDirection.TopToBottom)
                        anchor.relativePixelOffset = new Vector3 (0, -offsetX, 0);
                    if (k.slider.fillDirection == UIProgressBar.FillDirection.LeftToRight)
                        anchor.relativePixelOffset = new Vector3 (offsetX * 2, 0, 0);
                    if (k.slider.fillDirection == UIProgressBar.FillDirection.RightToLeft)
                        anchor.relativePixelOffset = new Vector3 (-offsetX * 2, 0, 0);
                }
                // Switch labels are placed at the centre of the target's BoxCollider, so a switch
                // target needs one.
                if (k.MapType == KeyMapping.KeyMappingType.Switch) {
                    anchor.relativePixelOffset = k.target.GetComponent<BoxCollider> ().center;
                }
                label.text = string.Format("{0}",k.keyCode.ToString());
                hlp.SetActive (true);
            }
        }


		// The help key is resolved once here, together with the mapped keys.
		keyCodeHelp = InputKeys.getKeyCodeOf ("KeyHelp");
	}
		
	/// <summary>
	/// Held keys scale their change by Time.deltaTime, so the rates below are per second whatever
	/// the frame rate.
	/// </summary>
	void Update(){
        foreach (KeyMapping k in keyMapping) {

            switch (k.MapType) {
                case KeyMapping.KeyMappingType.Brake:
                    if (Input.GetKey (k.keyCode)) {
                        // Airbrake eases toward 1 while the key is held and back toward 0
                        // otherwise. Each frame it closes Time.deltaTime*5 of the remaining gap,
                        // about 8% at 60 fps.
                        InputManager.ActiveInputManager.Airbrake = Mathf.Lerp(InputManager.ActiveInputManager.Airbrake,1,Time.deltaTime * 5);
                    } else {
                        InputManager.ActiveInputManager.Airbrake = Mathf.Lerp(InputManager.ActiveInputManager.Airbrake,0,Time.deltaTime * 5);

                    }
                    break;
                case KeyMapping.KeyMappingType.Switch:
                    if (Input.GetKeyDown (k.keyCode)) {
                        k.target.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
                    }
                    break;
                case KeyMapping.KeyMappingType.Flap:
                    // Each press moves one notch through 0, 10, 15, 25 and 40: upward for a
                    // positive value, downward otherwise. At either end, or on any other Flaps
                    // value, the press does nothing.
                    if (Input.GetKeyDown (k.keyCode)) {
                        if (k.value > 0) {
                            if (InputManager.ActiveInputManager.Flaps == 0)
                                InputManager.ActiveInputManager.Flaps = 10;
                            else if (InputManager.ActiveInputManager.Flaps == 10)
                                InputManager.ActiveInputManager.Flaps = 15;
                            else if (InputManager.ActiveInputManager.Flaps == 15)
                                InputManager.ActiveInputManager.Flaps = 25;
                            else if (InputManager.ActiveInputManager.Flaps == 25)
                                InputManager.ActiveInputManager.Flaps = 40;
                        } else {
                            if (InputManager.ActiveInputManager.Flaps == 40)
                                InputManager.ActiveInputManager.Flaps = 25;
                            else if (InputManager.ActiveInputManager.Flaps == 10)
                                InputManager.ActiveInputManager.Flaps = 0;
                            else if (InputManager.ActiveInputManager.Flaps == 15)
                                InputManager.ActiveInputManager.Flaps = 10;
                            else if (InputManager.ActiveInputManager.Flaps == 25)
                                InputManager.ActiveInputManager.Flaps = 15;
                        }
                    }
                    break;
                case KeyMapping.KeyMappingType.Gear:
                    if (Input.GetKeyDown (k.keyCode)) {
                        // Gear only moves when StatoAereo is INVOLO. Lowering needs a speed below
                        // 150, while raising a DOWN gear works at any speed. A lowering press at
                        // 150 or more shows the GearLimit info instead.
                        if (InputManager.ActiveInputManager.StatoAereo == eAereoState.INVOLO && ((InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP && StateManager.ActiveStateManager.Speed < 150) || (InputManager.ActiveInputManager.StatoLandingGear == eGearState.DOWN))) {
                            if (InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP)
                                InputManager.ActiveInputManager.AnimLandingGearDown ();
                            else
                                InputManager.ActiveInputManager.AnimLandingGearUp ();
                        }else if (InputManager.ActiveInputManager.StatoAereo == eAereoState.INVOLO && InputManager.ActiveInputManager.StatoLandingGear == eGearState.UP && StateManager.ActiveStateManager.Speed >= 150) {
                            Level.ActiveLevel.showGenericInfoEvidence("GearLimit");
                        }
                    }
                    break;
                case KeyMapping.KeyMappingType.Rudder:
                    if (Input.GetKey (k.keyCode)) {
                        if (k.value > 0) {
                            // While the key is held, the rate is value + multiply per second, and
                            // multiply itself grows by value*progressionFactor per second, so the
                            // rudder speeds up the longer the key is held. With value 1 and factor
                            // 0.1, after 2 s the rate is about 1.2 per second. RudderValue stays
                            // within -1 to 1.
                            InputManager.ActiveInputManager.RudderValue = Mathf.Clamp (InputManager.ActiveInputManager.RudderValue + (k.value + k.multiply) * Time.deltaTime, -1, 1);
                        } else {
                            InputManager.ActiveInputManager.RudderValue = Mathf.Clamp (InputManager.ActiveInputManager.RudderValue + (k.value + k.multiply) * Time.deltaTime, -1, 1);
                        }
                        k.multiply += k.value * Time.deltaTime * k.progressionFactor;
                    } else {
                        // On release the rudder eases back toward zero and the built-up
                        // acceleration is dropped.
                        InputManager.ActiveInputManager.RudderValue = Mathf.Lerp (InputManager.ActiveInputManager.RudderValue, 0, Time.deltaTime*2);
                        k.multiply = 0;
                    }
                    break;
                case KeyMapping.KeyMappingType.Slider:

                    // Zero steps means a continuous slider, moved the same accelerating way as the
                    // rudder within 0 to 1. Otherwise each press moves one step, for example 0.25
                    // for numberOfSteps 4.
                    if (k.slider.numberOfSteps == 0) {
                        if (Input.GetKey (k.keyCode)) {
                            // KeyCommand is sent to the slider on every held frame; no receiver is
                            // required.
                            k.slider.SendMessage ("KeyCommand", SendMessageOptions.DontRequireReceiver);
                            k.slider.value = Mathf.Clamp01 (k.slider.value + (k.value + k.multiply) * Time.deltaTime);
                            k.multiply += k.value * Time.deltaTime * k.progressionFactor;
                        } else {
                            k.multiply = 0;
                        }
                    } else {
                        if (Input.GetKeyDown (k.keyCode)) {

                            if (k.value > 0) {
                                k.slider.value = Mathf.Clamp01 (k.slider.value + ((float)1 / k.slider.numberOfSteps));
                            } else {
                                k.slider.value = Mathf.Clamp01 (k.slider.value - ((float)1 / k.slider.numberOfSteps));
                            }
                        }
                    }
                    break;
                case KeyMapping.KeyMappingType.Throotle:
                    // Potenza moves at value per second, clamped to 0 to 1.
                    if (k.value > 0) {
                        if (Input.GetKey (k.keyCode)) {
                            InputManager.ActiveInputManager.Potenza = Mathf.Clamp01 (InputManager.ActiveInputManager.Potenza + (k.value) * Time.deltaTime);
                        }
                    } else {
                        if (Input.GetKey (k.keyCode)) {
                            InputManager.ActiveInputManager.Potenza = Mathf.Clamp01 (InputManager.ActiveInputManager.Potenza + (k.value) * Time.deltaTime);
                            // Once Potenza has reached 0 and the key is still held, Inversori
                            // rises at 0.3 per second.
                            if (InputManager.ActiveInputManager.Potenza == 0)
                                InputManager.ActiveInputManager.Inversori = Mathf.Clamp01 (InputManager.ActiveInputManager.Inversori + 0.3f * Time.deltaTime);
                        }
                        // Inversori falls back at 0.3 per second once the key is released or the
                        // active aircraft's Stato is not ATERRA.
                        if (InputManager.ActiveInputManager.Inversori > 0) {
                            if (!Input.GetKey (k.keyCode) || Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ATERRA)
                                InputManager.ActiveInputManager.Inversori = Mathf.Clamp01 (InputManager.ActiveInputManager.Inversori - 0.3f * Time.deltaTime);
                        }
                    }
                    break;
                case KeyMapping.KeyMappingType.Button:
                    // Key down and key up are forwarded to the cached SingleControlManager as
                    // press and release.
                    if (Input.GetKeyDown (k.keyCode)) {
                        k.button.OnPress (true);
                    }
                    if (Input.GetKeyUp (k.keyCode)) {
                        k.button.OnPress (false);
                    }
                    break;
            }
        }
		// The labels show only while the help key is held.
		if (Input.GetKeyDown (keyCodeHelp)) {
			HelpObjects.SetActive(true);
		}

		if (Input.GetKeyUp (keyCodeHelp)) {
			HelpObjects.SetActive(false);
        }
	}
}
