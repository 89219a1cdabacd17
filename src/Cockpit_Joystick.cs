/*
 * Sets the joystick's local pitch and roll to ten degrees per unit of the active aircraft's
 * vertical and horizontal input, with pitch inverted and no smoothing.
 */
using UnityEngine;

public class Cockpit_Joystick : MonoBehaviour
{
    private void Update()
    {
        var activeIF = Level.ActiveLevel.ActiveAircraft;
        if (base.transform.localEulerAngles.x != -activeIF.inputVertical * 10f || base.transform.localEulerAngles.z != activeIF.inputHorizontal * 10f)
        {
            base.transform.localEulerAngles = new Vector3(-activeIF.inputVertical * 10f, 0f, activeIF.inputHorizontal * 10f);
        }
    }
}
