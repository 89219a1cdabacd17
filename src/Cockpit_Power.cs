/*
 * Eases a throttle lever toward the throttle position of the engine at engineIndex and tilts it
 * backwards on local X, reaching -40 degrees at a position of 1.
 */
using UnityEngine;

public class Cockpit_Power : MonoBehaviour
{
	public int engineIndex;

	private float currentRP;

    private void Start()
    {
    }

    private void Update()
    {
        float target = InputManager.ActiveInputManager.GetEngineThrootlePosition(this.engineIndex);
        this.currentRP = Mathf.Lerp(this.currentRP, target, Time.deltaTime * 2f);
        if (base.transform.localEulerAngles.x != this.currentRP * -40f)
        {
            base.transform.localEulerAngles = new Vector3(-this.currentRP * 40f, 0f, 0f);
        }
    }
}
