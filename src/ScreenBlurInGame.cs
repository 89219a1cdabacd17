/*
 * Chooses the in-game camera for the blur capture, turning off its flare layer and setting its
 * near clip plane to 1, and restores both after the render.
 */
using UnityEngine;

public class ScreenBlurInGame : ScreenBlurBase
{
	float originalNearClipPlane = 1.0f;
	
	protected override void InitCamera()
	{
		// Views 1 and 2 use the cockpit camera; 0 and anything above 2 use the main camera.
		if(Level.ActiveLevel.CameraView==0 || Level.ActiveLevel.CameraView > 2)
		{
			sourceCamera = Level.ActiveLevel.MainCamera.camera;
			Behaviour fl = sourceCamera.GetComponent("FlareLayer") as Behaviour;
			if(fl!=null)
				fl.enabled = false;
		}
		else
		{
			sourceCamera = Level.ActiveLevel.CockpitCamera.camera;
			Behaviour fl = sourceCamera.GetComponent("FlareLayer") as Behaviour;
			if(fl!=null)
				fl.enabled = false;
		}
		
		
		// Saved so UnsetCamera can restore it on the sourceCamera chosen here.
		originalNearClipPlane = sourceCamera.nearClipPlane;
		sourceCamera.nearClipPlane = 1.0f;
	}
	
	protected override void UnsetCamera()
	{
		
		Behaviour fl = sourceCamera.GetComponent("FlareLayer") as Behaviour;
		if(fl!=null)
			fl.enabled = true;
		
		sourceCamera.nearClipPlane = originalNearClipPlane;
	}
}
