/*
 * Points UITextures at BlurCamera.renderTexture and, every frame, crops it to the screen area
 * under text so that each widget shows what the camera rendered behind it.
 */
using UnityEngine;

public class BlurMapper : MonoBehaviour {
	public UITexture text;

	public UITexture[] texts;
	public Camera uiCamera;

	Vector3 lastPosition;

	// Use this for initialization
	void Start () {
		text.mainTexture = BlurCamera.renderTexture;

		foreach(UITexture current in texts)
		{
			current.mainTexture = BlurCamera.renderTexture;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3[] corners = text.worldCorners;
		Vector3 a = uiCamera.WorldToViewportPoint(corners[0]);
		// NGUI corner 0 is the bottom-left and corner 2 the top-right, so their viewport
		// coordinates form the uvRect.
		Vector3 c = uiCamera.WorldToViewportPoint(corners[2]);
		
		lastPosition = transform.localPosition;
		text.uvRect = new Rect(a.x, a.y, c.x - a.x, c.y - a.y);

		foreach(UITexture current in texts)
		{
			current.uvRect = text.uvRect;
		}

		if (transform.localPosition != lastPosition)
		{
		}
		
		
	}
}
