/*
 * Converts the slider's 0..1 value to a rudder input of -1..1; e.g. 0.75 gives 0.5 and 0.5 gives
 * 0.
 */
using UnityEngine;

public class GUI_Rudder : MonoBehaviour {

    UISlider slider;

    void Awake() {
        slider = GetComponent<UISlider>();
    }

    public void OnChange() {
        InputManager.ActiveInputManager.RudderValue = (slider.value-0.5f)*2f;
    }

}
