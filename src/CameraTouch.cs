using UnityEngine;

/// <summary>
/// Il controllo touch della camera esterna (sul CameraGroup): il trascinamento e il pinch di
/// CameraCockpitTouch danno PanAngle e Zoom all'InputManager, ma la rotazione del gruppo resta a
/// CameraSmooth e quella dell'abitacolo alla sua camera. Con ForcePanAndZoom il tutorial sceglie la vista.
/// </summary>
public class CameraTouch : CameraCockpitTouch
{
	public bool ForcePanAndZoom;
	public Vector2 ForcedPanAngle;
	public float ForcedZoom;

	protected override void Update()
	{
		if (ForcePanAndZoom)
		{
			if (Master.GameState == eGameState.PLAYING && !Master.Paused)
			{
				InputManager.ActiveInputManager.PanAngle = Vector2.Lerp(InputManager.ActiveInputManager.PanAngle, ForcedPanAngle, Time.deltaTime * 5f);
				InputManager.ActiveInputManager.Zoom = Mathf.Lerp(InputManager.ActiveInputManager.Zoom, ForcedZoom, Time.deltaTime * 5f);
			}
			return;
		}

		Transform cockpitCamera = Level.ActiveLevel.CockpitCamera.transform;
		Quaternion rotation = transform.localRotation;
		Quaternion cockpitRotation = cockpitCamera.localRotation;
		base.Update();
		transform.localRotation = rotation;
		cockpitCamera.localRotation = cockpitRotation;
	}
}
