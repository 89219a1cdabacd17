/*
 * Moves the map to a latitude and longitude and changes the camera's orthographic size, either
 * eased over 0.5 seconds of real time or at once. Awake disables the component, so Update runs
 * only after a Zoom call re-enables it. Each Zoom overload stores a target, disables MapMove, and
 * sends Map_StartMove. Update then eases the Map1 offset and camera size toward the target. When
 * the time runs out it snaps to the target size, re-enables MapMove, refreshes its bounds and
 * sends Map_EndMove. ZoomAndReset also clears FirstMoved on the active MapManager once that
 * animation ends.
 */
using UnityEngine;

public class MapZoom : MonoBehaviour
{
	public GameObject Background;
	public Camera Camera2;
	
	/// <summary>
	/// Target position for Map1 in world space, as the negated relative map position with the
	/// horizontal XOffset term applied.
	/// </summary>
	Vector3 coordinate = Vector2.zero;
	float zoomTarget = 0.6f;
	float timeLeft;
	float lastTime;
	MapMove MapMove;
	
	/// <summary>
	/// Set by ZoomAndReset and checked when the animation finishes; Zoom(float) clears it.
	/// </summary>
	bool reset;
	
	void Awake()
	{
		MapMove = GetComponent<MapMove>();
		enabled = false;
	}
	
	public void ZoomAndReset (float Latitude, float Longitude)
	{
		reset = true;
		Zoom(Latitude, Longitude, this.camera.orthographicSize);
	}
	
	public void Zoom (float Latitude, float Longitude)
	{
		Zoom (Latitude, Longitude, this.camera.orthographicSize);
	}
	
	public void Zoom (float Latitude, float Longitude, float ZoomTarget)
	{
		// On a MapMoveWorld, the longitude is shifted by 360 according to which side of x = 0 Map1
		// sits. For example, with Map1 at x = -3, a longitude of -120 becomes 240.
		if (MapMove as MapMoveWorld != null)
		{
			if (MapMove.Map1.transform.position.x < 0f && Longitude < -90f)
				Longitude += 360f;
			else if (MapMove.Map1.transform.position.x > 0f && Longitude > 90f)
				Longitude -= 360f;
		}
		
		zoomTarget = ZoomTarget;
		MapMove.enabled = false;
		SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
		coordinate = MapManager.ActiveMapManager.CalculateRelativePosition (Latitude, Longitude);
		// The relative position is negated because the map moves opposite to the view. XOffset
		// scales half the visible width (size times aspect) and halves it again. For example, size
		// 1 at 16:9 with XOffset 0.5 gives 0.5 * 1 * 1.78 / 2, about 0.44.
		coordinate = new Vector3(-coordinate.x + MapMove.XOffset * camera.orthographicSize * Screen.width / Screen.height / 2f, -coordinate.y, 0f);
		// This 0.5 must match the 0.5 divisor in Update, or the easing will not reach 1 when the
		// time ends.
		timeLeft = 0.5f;
		lastTime = Time.realtimeSinceStartup;
		enabled = true;
	}
	
	/// <summary>
	/// Leaves coordinate as it is, so Update still pulls Map1 toward the last stored target while
	/// only the size target changes.
	/// </summary>
	public void Zoom(float ZoomTarget)
	{
		reset = false;
		zoomTarget = ZoomTarget;
		MapMove.enabled = false;
		SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
		timeLeft = 0.5f;
		lastTime = Time.realtimeSinceStartup;
		enabled = true;
	}
	
	/// <summary>
	/// Changes size only, not position; bounds are refreshed because the visible area changed.
	/// </summary>
	public void ZoomImmediate(float ZoomTarget)
	{
		zoomTarget = ZoomTarget;
		this.camera.orthographicSize = ZoomTarget;
		if (Camera2 != null)
		{
			Camera2.orthographicSize = this.camera.orthographicSize;
		}
		MapMove.UpdateBounds();
	}
	
	public void ZoomImmediate (float Latitude, float Longitude, float ZoomTarget)
	{
		if (MapMove == null)
			return;
		this.camera.orthographicSize = ZoomTarget;
		if (Camera2 != null)
		{
			Camera2.orthographicSize = this.camera.orthographicSize;
		}
		// Reads the MapManager on this GameObject, whereas the animated Zoom uses
		// MapManager.ActiveMapManager.
		coordinate = GetComponent<MapManager>().CalculateRelativePosition (Latitude, Longitude);
		coordinate = new Vector3(-coordinate.x + MapMove.XOffset * camera.orthographicSize * Screen.width / Screen.height / 2f, -coordinate.y, 0f);
		// Dividing the world-space delta by Map1's scale turns it into the units SetOffset
		// receives.
		Vector3 v = coordinate - MapMove.Map1.transform.position;
		MapMove.SetOffset (new Vector2(v.x / MapMove.Map1.transform.localScale.x, v.y / MapMove.Map1.transform.localScale.y));
	}
	
	public void ZoomImmediate (float Latitude, float Longitude)
	{
		ZoomImmediate (Latitude, Longitude, this.camera.orthographicSize);
	}
	
	void Update ()
	{
		// Real time is used, so the animation is not affected by Time.timeScale.
		timeLeft -= Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;
		
		// The ease input runs from 0 to 1 as timeLeft falls from 0.5 to 0. For example, timeLeft
		// 0.25 gives 0.5 before easing.
		float t = Easing.EaseIn(1f - timeLeft / 0.5f, EasingType.Quartic);
		// The lerp starts from Map1's current position each frame, so each frame covers fraction t
		// of the remaining distance rather than following a fixed path.
		Vector3 v = Vector3.Lerp (MapMove.Map1.transform.position, coordinate, t) - MapMove.Map1.transform.position;
		MapMove.SetOffset (new Vector2(v.x / MapMove.Map1.transform.localScale.x, v.y / MapMove.Map1.transform.localScale.y));
		
		this.camera.orthographicSize = Mathf.Lerp (this.camera.orthographicSize, zoomTarget, t);
		if (Camera2 != null)
		{
			Camera2.orthographicSize = this.camera.orthographicSize;
		}
		// Snapping to zoomTarget here removes any remainder left by the per-frame lerp.
		if (timeLeft < 0f)
		{
			enabled = false;
			this.camera.orthographicSize = zoomTarget;
			if (Camera2 != null)
			{
				Camera2.orthographicSize = this.camera.orthographicSize;
			}
			MapMove.enabled = true;
			MapMove.UpdateBounds();
			SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
			if (reset)
			{
				reset = false;
				MapManager.ActiveMapManager.FirstMoved = false;
			}
		}
	}
}
