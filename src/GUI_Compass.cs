/*
 * Spins the compass card to 360 minus (pole heading − aircraft yaw + offset), so it
 * counter-rotates as the aircraft turns.
 */
using UnityEngine;

public class GUI_Compass : MonoBehaviour
{
	public float offset = 0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.localEulerAngles = new Vector3(0f, 0f, 360f - (RNavigator.ActiveNavigator.PoleHeading - StateManager.ActiveStateManager.AircraftEulerAngles.y + offset));
	}
}
