/*
 * Replay camera with its own fixed zoom curve that shows the on-screen camera guide only while
 * enabled. Awake finds the guide object and hides its GUIText and GUITexture children, and
 * OnEnable and OnDisable switch them on and off.
 */
using UnityEngine;
#region
#endregion

public class ReplayCameraZoom : ReplayCamera
{
    protected GameObject GUICameraGuide;

    protected void Awake()
    {
        GUICameraGuide = GameObject.Find("GUICameraGuide");
        OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (GUICameraGuide != null)
        {
            foreach (GUIText t in GUICameraGuide.GetComponentsInChildren<GUIText>())
                t.enabled = true;

            foreach (GUITexture Texture in GUICameraGuide.GetComponentsInChildren<GUITexture>())
                Texture.enabled = true;
        }
    }

    protected void OnDisable()
    {
        if (GUICameraGuide != null)
        {
            foreach (GUIText t in GUICameraGuide.GetComponentsInChildren<GUIText>())
                t.enabled = false;

            foreach (GUITexture Texture in GUICameraGuide.GetComponentsInChildren<GUITexture>())
                Texture.enabled = false;      
        }
    }
    void Update()
    {
        Level.ActiveLevel.MainCamera.camera.nearClipPlane = Mathf.Max(2, -600 + Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position), 1000));
        // The field of view is 41 minus 30 times the quartic-eased distance fraction, with
        // distance capped at 1000. SetZoom is empty, so user zoom has no effect on this camera.
        Level.ActiveLevel.MainCamera.camera.fieldOfView = 41 - 30 * Easing.EaseOut(Mathf.Min(Vector3.Distance(transform.position, Level.ActiveLevel.ActiveAircraft.transform.position), 1000) / 1000, EasingType.Quartic);
    }
    
    public override void SetZoom(float Zoom)
    {
    }
}
