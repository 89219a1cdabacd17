/*
 * Eases a flap lever toward the flaps input each frame and uses the smoothed value directly as the
 * X angle in degrees, with no scaling.
 */
using UnityEngine;

public class Cockpit_Flaps : MonoBehaviour
{
	private float currentRP;

    private void Start()
    {
    }

    private void Update()
    {
        float target = InputManager.ActiveInputManager.Flaps;
        this.currentRP = Mathf.Lerp(this.currentRP, target, Time.deltaTime * 2f);
        if (base.transform.localEulerAngles.x != this.currentRP)
        {
            base.transform.localEulerAngles = new Vector3(this.currentRP, 0f, 0f);
        }
    }
}
