/*
 * Points a needle at the current navigation target relative to aircraft yaw, keeping it out of the
 * arc between compassLimitLow and compassLimitHigh; the unclamped angle goes to static
 * EffectiveAngle for the static checks, and the last instance updated wins.
 */
using UnityEngine;

public class GUI_Compass_Target : MonoBehaviour
{
	public static bool hasCorrectHeading()
	{
		// True unless EffectiveAngle lies strictly between 65 and 295; these bounds are fixed, not
		// the instance fields.
		return (EffectiveAngle <295 && EffectiveAngle > 65) ? false : true;
	}
	public static bool hasCorrectHeadingToEscape()
	{
		return ((EffectiveAngle >155 && EffectiveAngle < 205) ? true : false);
	}
	
	public static float EffectiveAngle = 0;
	
	public float compassLimitLow = 65f;
	public float compassLimitHigh = 295f;
	
	public UISprite PointTo;

	[HideInInspector]
	public float TargetAngle;
	
	void FixedUpdate()
	{
		
		if(StateManager.ActiveStateManager != null)
		{
			if(Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged)
            {
				gameObject.SetActive(false);
            }
			
				Vector3 aircraftPosition = StateManager.ActiveStateManager.AircraftPosition;
				float aircraftYRotation = StateManager.ActiveStateManager.AircraftEulerAngles.y;
		
				Vector3 currentNavigatorPosition = StateManager.ActiveStateManager.CurrentNavigationState.targetPosition;
		
		
				float dist_x = aircraftPosition.x - currentNavigatorPosition.x;
				float dist_z = aircraftPosition.z - currentNavigatorPosition.z;
		
		
				float angle = Mathf.Atan2(dist_x, dist_z)* Mathf.Rad2Deg - 270f - aircraftYRotation;

				// C# % keeps the sign of its left operand, so this can fall below zero as well as
				// rise toward 360.
				EffectiveAngle = TargetAngle = -((angle + 90f)%360);
				
				// Angles inside the blocked arc snap to the nearer limit: 200 becomes 295, 100
				// becomes 65.
				if(TargetAngle < compassLimitHigh && TargetAngle > compassLimitLow)
				{
				  if(TargetAngle > 180)
				  {
					  TargetAngle = compassLimitHigh;
				  }
				  else
				  {
					TargetAngle = compassLimitLow;  
				  }
				}
		
		transform.localEulerAngles = new Vector3(0f, 0f, TargetAngle);
		}
	}
}
