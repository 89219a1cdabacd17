/*
 * Rotates the control stick toward a target built from the active aircraft's inputs times the two
 * multiplier vectors, easing each axis with LerpAngle so crossing 360 degrees takes the short way.
 */
using UnityEngine;

public class Cockpit_Cloche : MonoBehaviour
{
	public Vector3 horizontalMultiplier;

	public Vector3 verticalMultipler;

    private void Update()
    {
        var aircraft = Level.ActiveLevel.ActiveAircraft;
        Vector3 targetAngles = aircraft.inputVertical * this.verticalMultipler + this.horizontalMultiplier * aircraft.inputHorizontal;
        base.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(base.transform.localEulerAngles.x, targetAngles.x, Time.deltaTime * 2f), Mathf.LerpAngle(base.transform.localEulerAngles.y, targetAngles.y, Time.deltaTime * 2f), Mathf.LerpAngle(base.transform.localEulerAngles.z, targetAngles.z, Time.deltaTime * 2f));
    }
}
