/*
 * Replay camera that stays at this object's position, turns each frame to face the active aircraft
 * and narrows the main camera's field of view as the aircraft moves away. OnEnable parents the
 * main camera to this transform and zeroes its local pose. SetZoom changes the base field of view
 * that Update uses.
 */
using System;
using UnityEngine;
#region
#endregion

public class ReplayCameraLookAt : ReplayCamera
{
    public bool Zoom = true;

    public float currentFieldOfView;
    
    protected override void OnEnable()
    {
        Level.ActiveLevel.MainCamera.camera.fieldOfView = InitialFieldOfView;
        Level.ActiveLevel.MainCamera.transform.parent = this.transform;
        Level.ActiveLevel.MainCamera.transform.localPosition = Vector3.zero;
        Level.ActiveLevel.MainCamera.transform.localEulerAngles = Vector3.zero;
        currentFieldOfView = InitialFieldOfView;


        MenuViewReplay m = MenuMaster.instance.ActiveMenuView as MenuViewReplay;
        if(m!=null)
            m.CameraTitle.text = ReplayCameraName.ToUpper();
    }

    void Update()
    {
        if (Level.ActiveLevel != null && Level.ActiveLevel.ActiveAircraft != null)
        {
            transform.LookAt(Level.ActiveLevel.ActiveAircraft.transform);
            if (Zoom)
            {
                // Distance is capped at 1000 and eased quartically. The near clip plane stays at 2
                // up to 602 units, then sits 600 units short of the aircraft.
                Level.ActiveLevel.MainCamera.camera.fieldOfView = 1 + currentFieldOfView - currentFieldOfView * Easing.EaseOut(Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position), 1000) / 1000, EasingType.Quartic);
                Level.ActiveLevel.MainCamera.camera.nearClipPlane = Mathf.Max(2, -600 + Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position), 1000));                   
            }
        }
    }
    public override void SetZoom(float Zoom)
    {
        if (Level.ActiveLevel.MainCamera.activeSelf)
            currentFieldOfView = InitialFieldOfView + Zoom * InitialFieldOfView;
    }
}
