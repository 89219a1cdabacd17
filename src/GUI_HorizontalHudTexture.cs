/*
 * Rotates this transform opposite to the aircraft's z Euler angle and scrolls the texture's v
 * offset by its x angle. This is refreshed every frame and once on enable.
 */
using UnityEngine;

public class GUI_HorizontalHudTexture : MonoBehaviour {

	UITexture texture;
	
	// Use this for initialization
	void Awake () {
		texture = GetComponent<UITexture>();
	
	}
	
	void OnEnable () {
		// An x angle of 90 gives a v offset of 1 - 90/180 = 0.5.
		texture.uvRect = new Rect(0, 1-StateManager.ActiveStateManager.AircraftEulerAngles.x/180, 1, 1);
	}
	
	// Update is called once per frame
	void Update () {
		transform.eulerAngles = new Vector3(0, 0, -StateManager.ActiveStateManager.AircraftEulerAngles.z);
		texture.uvRect = new Rect(0, 1-StateManager.ActiveStateManager.AircraftEulerAngles.x/180, 1, 1);
	}
}
