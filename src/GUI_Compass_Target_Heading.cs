/*
 * Shows a runway-heading marker only while the navigation state offers ILS, rotated by aircraft
 * yaw minus target orientation; alpha is written only when it changes.
 */
using UnityEngine;

public class GUI_Compass_Target_Heading : MonoBehaviour {

	private UISprite sprite;
	
	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}

	void FixedUpdate()
	{
		if(StateManager.ActiveStateManager != null && StateManager.ActiveStateManager.CurrentNavigationState.isILSAvailable)
		{
			if(sprite.alpha != 1f)
				sprite.alpha = 1f;
		
			float heading = StateManager.ActiveStateManager.AircraftEulerAngles.y - StateManager.ActiveStateManager.CurrentNavigationState.targetOrientation.y;
		
			transform.localEulerAngles = new Vector3(0f, 0f, heading);
		}
		else
		{
			if (sprite.alpha != 0f)
				sprite.alpha = 0F;
		}
	}
}
