/*
 * Converts this widget's on-screen rectangle into viewport coordinates and gives it to the active
 * level as its camera rect. While enabled, the level cameras are placed over the NGUI layer; when
 * disabled, they go back under it.
 */
using UnityEngine;

public class GUI_ExternalCamera : MonoBehaviour {

	Camera nguiCam;
	UIWidget widget;
	Camera mainCamera;
	bool inited;
	
	void Init () {
		
		nguiCam = NGUITools.FindCameraForLayer(gameObject.layer);
		
		widget = GetComponent<UIWidget>();
		
		// Corners 0 and 2 are used as opposite corners, so p1 minus p0 gives the width and height
		// in 0–1 viewport units.
		Vector2 p0 = nguiCam.WorldToViewportPoint(widget.worldCorners[0]);
		Vector2 p1 = nguiCam.WorldToViewportPoint(widget.worldCorners[2]);
		
		Level.ActiveLevel.cameraMapLcdRect = new Rect(p0.x,p0.y, p1.x-p0.x, p1.y-p0.y);
		
		Level.ActiveLevel.setCameraRect(false);
	}
	
	void OnDisable() {
		if(Level.ActiveLevel==null)
			return;

		Level.ActiveLevel.SetCamerasUnderNGUI();
	}
	
	void OnEnable () {
		if(Level.ActiveLevel==null)
			return;
		
		Init();
		
		Level.ActiveLevel.SetCamerasOverNGUI();
	}
}
