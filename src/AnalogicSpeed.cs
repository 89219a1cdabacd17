/*
 * Rotates an airspeed needle on a non-linear dial: a coroutine samples speed every half second,
 * converting metres per second to knots, and Update eases toward it and maps it through
 * piecewise-linear segments.
 */
using UnityEngine;
using System.Collections;

public class AnalogicSpeed : MonoBehaviour {

	private float currentSpeed;
	private float speed;
	
	public bool RotationInverted = false;
	
	private float rotationInversion;
	
	void Awake()
	{
		rotationInversion = RotationInverted == true ? -1 : 1;
	}

	void OnEnable()
	{
        StartCoroutine(updateValue());
	}

    IEnumerator updateValue()
    {
        while(true)
        {
            if (StateManager.ActiveStateManager != null)
                speed = StateManager.ActiveStateManager.Speed / 0.514444f;

            yield return new WaitForSeconds(0.5f); //Ingames with Frame rate > 1000 FPS will use a lot of resources using 0.015fs coroutines
        }
    }

	// Update is called once per frame
	void Update () 
	{
		currentSpeed = Mathf.Lerp (currentSpeed, speed, Time.deltaTime*2f);

		// Segments join without jumps: 0 up to 20 kt, 90 at 180, 180 at 500, 315 at 1400; e.g. 340
		// kt gives 90 + 0.28125*160 = 135. Above 1400 the needle is held at -35, the same angle as
		// 325.
		if (currentSpeed <= 20)
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 0f);
		else if (currentSpeed > 20 && currentSpeed <= 180)
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*(0.5625f*(currentSpeed - 20f)) );
		else if (currentSpeed > 180f && currentSpeed <= 500f)
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*(90f + 0.28125f*(currentSpeed - 180)));
		else if (currentSpeed > 500f && currentSpeed <= 1400f)
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*(180f + 0.15f*(currentSpeed - 500f)));
		else
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*-35f);
}
}
