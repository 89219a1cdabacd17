/*
 * Rotates an altimeter needle: a coroutine samples altitude every half second, dividing by 0.3048
 * for metres to feet, and Update eases the needle toward it.
 */
using UnityEngine;
using System.Collections;

public class AnalogicAlt : MonoBehaviour {

	public bool mode100 = false;

	private float currentAltitude;
	private float altitude;
	
	public bool RotationInverted = false;
	private float rotationInversion;

	void Awake()
	{
		// Read only here, so changing RotationInverted later has no effect.
		rotationInversion = RotationInverted ? -1 : 1;
	}

	void OnEnable()
	{
        StartCoroutine(updateValue());
	}

    IEnumerator updateValue()
    {
        while (true)
        {
            if (StateManager.ActiveStateManager != null)
                altitude = StateManager.ActiveStateManager.Altitude / 0.3048f;

            yield return new WaitForSeconds(0.5f); //Ingames with Frame rate > 1000 FPS will use a lot of resources using 0.015fs coroutines
        }
    }

	// Update is called once per frame
	void Update () {

		currentAltitude = Mathf.Lerp (currentAltitude, altitude, Time.deltaTime*2f);

		// 36 degrees per tenth of the dial: in mode100 a full turn is 1000 ft, otherwise 10000 ft;
		// e.g. 2500 ft gives 900 or 90 degrees.
		if(mode100)
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*(currentAltitude/100f)*36f);
		else
		transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, rotationInversion*(currentAltitude/1000f)*36f);
		}
}
