/*
 * Map pin for the player's aircraft. Each frame it moves the pin to the RNavigator position and
 * derives the pin angle from the pole heading and the aircraft yaw. It then rotates the aircraft
 * icons, compass and target-heading marker, using different rotations when the navigator is polar.
 * About every 0.5 seconds it refreshes the heading texts and recolours the target line when the
 * mission-target selection changes. Until MapManager.FirstMoved is true, it keeps zooming the map
 * onto the aircraft. Once the radar is damaged, it hides the icons and the heading marker.
 */
using UnityEngine;

public class PinAircraft : PinSelectable {
	
	public Transform[] aircraft;
	
	public TextMesh compassText;
	public Transform compass;
	
	public Transform targetHeading;
	public TextMesh targetHeadingText;
	public Renderer targetLine;
	
	public Color missionTargetColor = new Color(1f,0f,0f,0.75f);
	public Color customTargetColor = new Color(1f,0f,0f,0.75f);
	
	/// <summary>
	/// Starts true to match the mission colour that Start applies, so updateValue recolours only on
	/// a real change.
	/// </summary>
	private bool missionSelected = true;
	
	/// <summary>
	/// Latch so that the radar-failure hiding runs once; nothing here shows the objects again.
	/// </summary>
	private bool radardFailureRendered = false;
	
	override protected void Start () {

        targetHeadingText.color = targetLine.material.color = missionTargetColor;
		missionSelected = true;
		
		foreach (Transform t in aircraft)
		{
			// PinBase.Start is not called, so Main is not rotated; only the aircraft transforms
			// are.
			t.eulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
		}
	}
	
	float valueUpdate = 0f;
	override protected void Update () {
		base.Update();
		
		// Text refresh is throttled to about twice per second, independent of frame rate.
		valueUpdate += Time.deltaTime;
		if (valueUpdate > 0.5f)
		{
			updateValue();
			valueUpdate = 0f;
		}
		
		if (MapPin == null)
			return;
		
		MapPin.Latitude = RNavigator.ActiveNavigator.CurrentLatitude;
		MapPin.Longitude = RNavigator.ActiveNavigator.CurrentLongitude;
		// The pin angle is the negated difference between the navigator's pole heading and the
		// aircraft's yaw.
		MapPin.Angle = -(RNavigator.ActiveNavigator.PoleHeading - Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y);
		transform.position = MapManager.ActiveMapManager.CalculatePosition(MapPin.Latitude, MapPin.Longitude);
		
		if (!RNavigator.ActiveNavigator.Polar)
		{
			compass.eulerAngles = new Vector3(0f, 0f, 0f);
			// LerpAngle eases the marker toward the target heading at rate deltaTime * 4 and
			// handles wrap-around across 0/360.
			targetHeading.eulerAngles = new Vector3(0f, 0f, Mathf.LerpAngle(targetHeading.eulerAngles.z, -StateManager.ActiveStateManager.CurrentNavigationState.targetHeading, Time.deltaTime * 4f));
			foreach (Transform t in aircraft)
			{
				t.eulerAngles = new Vector3(0f, 0f, -MapPin.Angle);
			}
		}
		else
		{
			// In polar mode the compass rotates with longitude, and the aircraft icon combines
			// longitude with the pin angle.
			compass.eulerAngles = new Vector3(0f, 0f, MapPin.Longitude);
			targetHeading.eulerAngles = new Vector3(0f, 0f, -StateManager.ActiveStateManager.CurrentNavigationState.targetHeading + MapPin.Angle);
			foreach (Transform t in aircraft)
			{
				t.eulerAngles = new Vector3(0f, 0f, -(-MapPin.Longitude + MapPin.Angle));
			}
		}
		
		// Keeps the map centred on the aircraft every frame until something sets FirstMoved.
		if (!MapManager.ActiveMapManager.FirstMoved)
		{
			MapManager.ActiveMapManager.ZoomImmediate(MapPin.Latitude, MapPin.Longitude);
		}
		
		if (!radardFailureRendered)
		{	
			if (Level.ActiveLevel!=null && Level.ActiveLevel.ActiveAircraft!=null)
			{
				if (Level.ActiveLevel.ActiveAircraft.damageManager.radar.isCurrentyDamaged)
				{
					foreach (Transform t in aircraft)
					{
						t.gameObject.SetActive(false);
					}
					targetHeading.gameObject.SetActive(false);
					radardFailureRendered = true;
				}
			}
		}
	}
	
	void updateValue ()
	{
		// Mathf.Repeat wraps into [0, 360). For example, -30 shows as "330" and 5 shows as "005".
		compassText.text = string.Format("{0:000}", Mathf.Repeat(MapPin.Angle, 360f));
		targetHeadingText.text = string.Format("{0:000}", Mathf.Repeat(StateManager.ActiveStateManager.CurrentNavigationState.targetHeading,360f));
		if (NavigationManager.MissionTargetSelected != missionSelected)
		{
			missionSelected = NavigationManager.MissionTargetSelected;
			targetHeadingText.color = targetLine.material.color = missionSelected ? missionTargetColor : customTargetColor;
		}
	}
}
