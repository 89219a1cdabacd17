/*
 * A level step that, on Init, either resets the camera or forces it to a fixed pan angle and zoom,
 * taken from a preset or passed in directly.
 */
using UnityEngine;

public class LevelStep_LookAt : LevelStep
{
    
    public enum Lookable
    {
        Reset,
        Motor,
        Up
    }

    float x;
    float y;
    float z;
    bool reset = false;

    
    /// <summary>
    /// Reset leaves x, y and z unused; the Motor and Up presets each set a pan angle and a zoom.
    /// </summary>
    public LevelStep_LookAt(Lookable lookAt) : base(null)
    {
        if (lookAt == Lookable.Reset)
        {
            reset = true;
        } else if (lookAt == Lookable.Motor)
        {
            x = -0.95f;
            y = 1.65f;
            z = -0.5f;
            reset = false;
        } else if (lookAt == Lookable.Up)
        {
            x = -0.1f;
            y = -1.65f;
            z = -0.5f;
            reset = false;
        }
    }

    public LevelStep_LookAt(float ax, float ay, float zoom) : base(null)
    {
        x = ax;
        y = ay;
        z = zoom;
        reset = false;

    }

    /// <summary>
    /// Reset clears the forced view on CameraTouch. Otherwise the input view base is set first,
    /// then the camera is forced to pan angle (x, y) with zoom z.
    /// </summary>
    public override void Init()
    {
        CameraTouch cc = Level.ActiveLevel.CameraGroup.GetComponent<CameraTouch>();
        if (reset)
        {
            cc.ForcePanAndZoom = false;
            cc.Reset();
        } else
        {
            InputManager.ActiveInputManager.SetViewBase();
            cc.ForcePanAndZoom = true;
            cc.ForcedPanAngle = new Vector2(x, y);
            cc.ForcedZoom = z;
        }
    }

}
