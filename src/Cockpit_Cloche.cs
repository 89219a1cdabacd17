using UnityEngine;

public class Cockpit_Cloche : MonoBehaviour
{
	public Vector3 horizontalMultiplier;

	public Vector3 verticalMultipler;

    private void Update()
    {
        var activeIF = Level.ActiveLevel.ActiveAircraft;
        Vector3 vector = activeIF.inputVertical * this.verticalMultipler + this.horizontalMultiplier * activeIF.inputHorizontal;
        base.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(base.transform.localEulerAngles.x, vector.x, Time.deltaTime * 2f), Mathf.LerpAngle(base.transform.localEulerAngles.y, vector.y, Time.deltaTime * 2f), Mathf.LerpAngle(base.transform.localEulerAngles.z, vector.z, Time.deltaTime * 2f));
    }
}
