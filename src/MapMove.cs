/*
 * Pans and zooms a map view from touch or mouse input by moving the Map1 object under an
 * orthographic camera and changing that camera's size. Update turns input into a per-frame
 * deltaPos in screen fractions, plus camera size changes for pinch or right-drag zoom. It converts
 * deltaPos to a world offset and passes it to SetOffset, which clamps Map1's position and calls
 * UpdateBounds. UpdateBounds turns Map1's position back into a Mercator pixel position and
 * longitude/latitude bounds, which IsInMap reads. Events go out by SendMessage to the same
 * GameObject: MapTouchDown, MapTouchMove, MapTouchUp, Map_StartMove, Map_EndMove and Map_Updated.
 */
using System;
using UnityEngine;

public class MapMove : MonoBehaviour
{
	public GameObject Map1;

	public Camera NGuiCamera;

	[HideInInspector]
	public bool Frozen;

	/// <summary>
	/// Real time of the previous Update; the gap from it to now is the Lerp factor that slows
	/// inertial gliding.
	/// </summary>
	protected float lastTime;

	protected bool dragging;

	/// <summary>
	/// Covers the whole screen in pixels; a left or right mouse press only starts when the cursor
	/// lies inside it.
	/// </summary>
	protected Rect rectBoundingBox;

	public bool Polar = true;

	[HideInInspector]
	public Vector2 CurrentPosition = Vector2.zero;

	[HideInInspector]
	public Vector2 CurrentImagePosition = Vector2.zero;

	[HideInInspector]
	public Vector2 CurrentBoundP1 = Vector2.zero;

	[HideInInspector]
	public Vector2 CurrentBoundP2 = Vector2.zero;

	/// <summary>
	/// Upper zoom limit used by all clamping, derived in Awake from MaxCameraSize and, without
	/// FixedHeight, from the screen aspect.
	/// </summary>
	protected float maxCameraSize = 1f;

	/// <summary>
	/// Per-frame movement in screen fractions (0..1 of width and height); it is kept after release
	/// so the map glides until its length decays below 0.01.
	/// </summary>
	protected Vector2 deltaPos = Vector2.zero;

	protected Vector2 lastPos = Vector2.zero;

	protected float lastDistance;

	/// <summary>
	/// -1 means no button is held, 0 means the left button is panning and 1 means the right button
	/// is zooming.
	/// </summary>
	protected int mousedown = -1;

	/// <summary>
	/// Zoom focus as an offset from the screen centre in screen fractions, -0.5..0.5 on each axis.
	/// </summary>
	protected Vector2 touchCenter = Vector2.zero;

	/// <summary>
	/// Summed drag length of the current one-finger touch; under 0.03 on release counts as a tap.
	/// It is set to 1 while two fingers are down, so a pinch never ends in a tap.
	/// </summary>
	private float totalDragDifference;

	/// <summary>
	/// Set once a one-finger touch begins off the NGUI layer; moves and taps are only handled while
	/// it holds.
	/// </summary>
	private bool beganOccur;

	/// <summary>
	/// Set once a second finger begins with both fingers off the NGUI layer; pinch handling needs
	/// it.
	/// </summary>
	private bool beganTwoOccur;

	public Vector2 MapCenterStart = Vector2.zero;

	public Vector2 MapImageCenterStart = Vector2.zero;

	public bool FixedHeight = true;

	public float MapWidth = 360f;

	public float MapHeight = 180f;

	public float MinCameraSize = 0.025f;

	public float MaxCameraSize = 1f;

	public Camera Camera2;

	public int MapSizePixelsX = 512;

	public int MapSizePixelsY = 512;

	public int WorldWidthPixels = 16384;

	public int WorldHeightPixels = 10752;

	public float XOffset;

	private void Awake()
	{
		if (NGuiCamera == null)
		{
			NGuiCamera = MenuMaster.instance.NGUICamera;
		}
		if (FixedHeight)
		{
			maxCameraSize = MaxCameraSize;
		}
		else
		{
			// Fits the zoom limit to the screen: 1920x1080 with XOffset 0 and MaxCameraSize 1
			// gives 1080/1920 = 0.5625.
			maxCameraSize = MaxCameraSize * (float)Screen.height / ((float)Screen.width * (1f - XOffset));
		}
		// MapCenterStart holds longitude in x and latitude in y; here both are converted to
		// world-pixel coordinates.
		MapImageCenterStart = new Vector2(CalculatePixelFromLongitude(MapCenterStart.x), CalculatePixelFromLatitude(MapCenterStart.y));
		rectBoundingBox = new Rect(0f, 0f, Screen.width, Screen.height);
	}

	/// <summary>
	/// Takes latitude first but stores the pair as (longitude, latitude), the x/y order used by
	/// every other member.
	/// </summary>
	public void SetMapCenterStart(float Latitude, float Longitude)
	{
		MapCenterStart = new Vector2(Longitude, Latitude);
		MapImageCenterStart = new Vector2(CalculatePixelFromLongitude(Longitude), CalculatePixelFromLatitude(Latitude));
	}

	private void OnEnable()
	{
		// Clears input state so a press held while disabled doesn't carry over, and resets
		// lastTime so the first glide step doesn't use the whole disabled time.
		mousedown = -1;
		dragging = false;
		lastTime = Time.realtimeSinceStartup;
		UpdateBounds();
	}

	public virtual void RepositionDoubleMap()
	{
	}

	protected virtual void Update()
	{
		if (!Master.InputKeyboard)
		{
			if (Input.touches.Length == 0)
			{
				totalDragDifference = 0f;
				dragging = false;
				beganOccur = false;
				beganTwoOccur = false;
			}
			if (Input.touches.Length == 1)
			{
				beganTwoOccur = false;
				if (Input.touches[0].phase == TouchPhase.Began)
				{
					totalDragDifference = 0f;
					deltaPos = Vector2.zero;
					// Positions are divided by the screen size so pan speed doesn't depend on
					// resolution.
					lastPos = new Vector2(Input.touches[0].position.x / (float)Screen.width, Input.touches[0].position.y / (float)Screen.height);
					if (!checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
					{
						beganOccur = true;
						SendMessage("MapTouchDown", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);
					}
				}
				if (Input.touches[0].phase == TouchPhase.Moved && beganOccur && !checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
				{
					SendMessage("MapTouchMove", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);
					// While Frozen, MapTouchMove is still sent but the map doesn't pan.
					if (!Frozen)
					{
						dragging = true;
						deltaPos = new Vector2(Input.touches[0].deltaPosition.x / (float)Screen.width, Input.touches[0].deltaPosition.y / (float)Screen.height);
						lastPos = new Vector2(Input.touches[0].position.x / (float)Screen.width, Input.touches[0].position.y / (float)Screen.height);
						totalDragDifference += deltaPos.magnitude;
					}
				}
				if (Input.touches[0].phase == TouchPhase.Ended && beganOccur)
				{
					beganOccur = false;
					if (totalDragDifference < 0.03f && !checkNGui(Input.touches[0].position.x, Input.touches[0].position.y))
					{
						SendMessage("MapTouchUp", new Vector2(Input.touches[0].position.x, Input.touches[0].position.y), SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (Input.touches.Length == 2)
			{
				totalDragDifference = 1f;
				if (Input.touches[1].phase == TouchPhase.Began && !checkNGui(Input.touches[0].position.x, Input.touches[0].position.y) && !checkNGui(Input.touches[1].position.x, Input.touches[1].position.y))
				{
					lastDistance = Vector2.Distance(new Vector2(Input.touches[0].position.x / (float)Screen.width, Input.touches[0].position.y / (float)Screen.height), new Vector2(Input.touches[1].position.x / (float)Screen.width, Input.touches[1].position.y / (float)Screen.height));
					beganTwoOccur = true;
				}
				if ((Input.touches[0].phase == TouchPhase.Moved || Input.touches[1].phase == TouchPhase.Moved) && beganTwoOccur)
				{
					dragging = true;
					deltaPos = (new Vector2(Input.touches[0].deltaPosition.x / (float)Screen.width, Input.touches[0].deltaPosition.y / (float)Screen.height) + new Vector2(Input.touches[1].deltaPosition.x / (float)Screen.width, Input.touches[1].deltaPosition.y / (float)Screen.height)) / 2f;
					float distance = Vector2.Distance(new Vector2(Input.touches[0].position.x / (float)Screen.width, Input.touches[0].position.y / (float)Screen.height), new Vector2(Input.touches[1].position.x / (float)Screen.width, Input.touches[1].position.y / (float)Screen.height));
					touchCenter = new Vector2((Input.touches[0].position.x + Input.touches[1].position.x) / 2f / (float)Screen.width - 0.5f, (Input.touches[0].position.y + Input.touches[1].position.y) / 2f / (float)Screen.height - 0.5f);
					// Pinch zoom divides the size by the change in finger spread, e.g. a spread
					// going from 0.2 to 0.4 halves size 1 to 0.5; the result is then clamped to
					// MinCameraSize..maxCameraSize.
					float newSize = Mathf.Clamp(base.camera.orthographicSize / (distance / lastDistance), MinCameraSize, maxCameraSize);
					float sizeChange = (newSize - base.camera.orthographicSize) / newSize;
					// In that example sizeChange is (0.5 - 1) / 0.5 = -1, so deltaPos gains
					// -touchCenter, shifting the map so the point between the fingers stays
					// roughly under them.
					deltaPos += new Vector2(touchCenter.x * sizeChange, touchCenter.y * sizeChange);
					base.camera.orthographicSize = newSize;
					if (Camera2 != null)
					{
						Camera2.orthographicSize = base.camera.orthographicSize;
					}
					UpdateBounds();
					// Storing the new spread makes each frame's ratio relative to the previous
					// frame rather than to the pinch start.
					lastDistance = distance;
				}
				if ((Input.touches[0].phase == TouchPhase.Ended || Input.touches[1].phase == TouchPhase.Ended) && beganTwoOccur)
				{
					SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
					deltaPos = Vector2.zero;
				}
			}
			Vector2 offset = Vector2.zero;
			if (dragging)
			{
				SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
				// Converts screen fractions to a map offset: x is scaled by the aspect ratio and
				// divided by Map1's x scale, and both axes grow with camera size, so a pan covers
				// more map when zoomed out.
				offset += new Vector2(deltaPos.x * (float)Screen.width / (float)Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * base.camera.orthographicSize;
			}
			else if (deltaPos.magnitude > 0.01f)
			{
				// Inertia: each frame deltaPos moves toward zero by the elapsed real seconds,
				// about 1.7% at 60 fps, until its length drops to 0.01.
				deltaPos = Vector2.Lerp(deltaPos, Vector2.zero, Time.realtimeSinceStartup - lastTime);
				offset += new Vector2(deltaPos.x * (float)Screen.width / (float)Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y) * base.camera.orthographicSize;
			}
			else if (deltaPos != Vector2.zero)
			{
				// When the glide finishes, the end is announced once and deltaPos is zeroed so
				// this branch doesn't repeat.
				SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
				deltaPos = Vector2.zero;
			}
			SetOffset(offset);
		}
		else
		{
			if (mousedown == -1)
			{
				// A left press starts a pan; a right press starts a zoom around the cursor.
				if (Input.GetMouseButtonDown(0) && rectBoundingBox.Contains(Input.mousePosition))
				{
					if (!checkNGui(Input.mousePosition.x, Input.mousePosition.y))
					{
						lastPos = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height);
						mousedown = 0;
						SendMessage("MapTouchDown", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);
					}
				}
				else if (Input.GetMouseButtonDown(1) && rectBoundingBox.Contains(Input.mousePosition) && !checkNGui(Input.mousePosition.x, Input.mousePosition.y))
				{
					touchCenter = new Vector2(Input.mousePosition.x / (float)Screen.width - 0.5f, Input.mousePosition.y / (float)Screen.height - 0.5f);
					dragging = true;
					lastPos = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height);
					mousedown = 1;
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
				{
					mousedown = -1;
					// MapTouchUp is sent on every left release; unlike touch input, there is no
					// tap threshold.
					SendMessage("MapTouchUp", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);
					if (dragging)
					{
						dragging = false;
						// A release with almost no motion ends the move at once; otherwise
						// deltaPos keeps the map gliding.
						if (deltaPos.magnitude < 0.01f)
						{
							SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
							deltaPos = Vector2.zero;
						}
					}
				}
				if (Input.GetMouseButtonUp(1))
				{
					mousedown = -1;
					if (dragging)
					{
						dragging = false;
						deltaPos = Vector2.zero;
					}
					SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
				}
				if (mousedown == 0)
				{
					SendMessage("MapTouchMove", new Vector2(Input.mousePosition.x, Input.mousePosition.y), SendMessageOptions.DontRequireReceiver);
					if (!Frozen)
					{
						// The pan step is the cursor movement since the last frame, because
						// lastPos is refreshed at the end of each frame the button is held.
						deltaPos = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height) - lastPos;
						if (deltaPos.magnitude > 0f)
						{
							dragging = true;
						}
					}
				}
				else if (mousedown == 1)
				{
					// Right-drag zoom: moving the cursor left by 10% of the screen width adds 0.1
					// to the camera size (zooms out); moving it right zooms in.
					float newSize = Mathf.Clamp(base.camera.orthographicSize + (lastPos.x - Input.mousePosition.x / (float)Screen.width), MinCameraSize, maxCameraSize);
					float sizeChange = (newSize - base.camera.orthographicSize) / newSize;
					// Unlike the pinch, this replaces deltaPos, so only the focus shift is applied
					// while zooming.
					deltaPos = new Vector2(touchCenter.x * sizeChange, touchCenter.y * sizeChange);
					base.camera.orthographicSize = newSize;
					if (Camera2 != null)
					{
						Camera2.orthographicSize = base.camera.orthographicSize;
					}
					UpdateBounds();
				}
				lastPos = new Vector2(Input.mousePosition.x / (float)Screen.width, Input.mousePosition.y / (float)Screen.height);
			}
			Vector2 offset = Vector2.zero;
			if (dragging)
			{
				SendMessage("Map_StartMove", SendMessageOptions.DontRequireReceiver);
				offset += new Vector2(deltaPos.x * (float)Screen.width / (float)Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y * 0.75f) * base.camera.orthographicSize;
			}
			else if (deltaPos.magnitude > 0.01f)
			{
				deltaPos = Vector2.Lerp(deltaPos, Vector2.zero, Time.realtimeSinceStartup - lastTime);
				offset += new Vector2(deltaPos.x * (float)Screen.width / (float)Screen.height / Map1.transform.localScale.x * 2f, deltaPos.y) * base.camera.orthographicSize;
			}
			else if (deltaPos != Vector2.zero)
			{
				SendMessage("Map_EndMove", SendMessageOptions.DontRequireReceiver);
				deltaPos = Vector2.zero;
			}
			SetOffset(offset);
		}
		// Recorded last, so the next frame's Lerp factor equals this frame's duration.
		lastTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The vertical offset is capped at (2 - size) / 2 per call. After the translation, y is
	/// clamped to ±(1 - size) / 2 times Map1's y scale, e.g. size 1 locks y to 0 and size 0.5
	/// allows ±0.25. x is limited by the visible width (aspect × size), with XOffset widening the
	/// upper bound. UpdateBounds runs even for a zero offset.
	/// </summary>
	public virtual void SetOffset(Vector2 offset)
	{
		if (offset != Vector2.zero)
		{
			offset = new Vector2(offset.x, Mathf.Clamp(offset.y, (0f - (2f - base.camera.orthographicSize)) / 2f, (2f - base.camera.orthographicSize) / 2f));
			Map1.transform.Translate(new Vector2(offset.x * Map1.transform.localScale.x, offset.y * Map1.transform.localScale.y));
		}
		Map1.transform.position = new Vector3(Mathf.Clamp(Map1.transform.position.x, (0f - (1f - (float)Screen.width / (float)Screen.height * base.camera.orthographicSize)) / 2f * Map1.transform.localScale.x, (1f - (float)Screen.width / (float)Screen.height * base.camera.orthographicSize) / 2f * Map1.transform.localScale.x + XOffset * Map1.transform.localScale.x * base.camera.orthographicSize * (float)Screen.width / (float)Screen.height), Mathf.Clamp(Map1.transform.position.y, (0f - (1f - base.camera.orthographicSize)) / 2f * Map1.transform.localScale.y, (1f - base.camera.orthographicSize) / 2f * Map1.transform.localScale.y), 0f);
		UpdateBounds();
	}

	/// <summary>
	/// The image position is the start centre's world pixel minus Map1's displacement in map pixels
	/// (position / scale × MapSizePixels): moving the map right brings points further left into the
	/// centre. The bounds add and subtract the view extent, widened by the aspect ratio on x.
	/// Longitudes are wrapped into -180..180, so P1.x can exceed P2.x across the date line, a case
	/// IsInMap handles.
	/// </summary>
	public virtual void UpdateBounds()
	{
		CurrentImagePosition = new Vector2(CalculatePixelFromLongitude(MapCenterStart.x) - Map1.transform.position.x * (float)MapSizePixelsX / Map1.transform.localScale.x, CalculatePixelFromLatitude(MapCenterStart.y) - Map1.transform.position.y * (float)MapSizePixelsY / Map1.transform.localScale.y);
		CurrentPosition = new Vector2(CalculateLongitudeFromPixel(CurrentImagePosition.x), CalculateLatitudeFromPixel(CurrentImagePosition.y));
		CurrentBoundP1 = new Vector2(ReformAngle(CalculateLongitudeFromPixel(CurrentImagePosition.x - (float)MapSizePixelsX / Map1.transform.localScale.x * base.camera.orthographicSize * (float)Screen.width / (float)Screen.height)), CalculateLatitudeFromPixel(CurrentImagePosition.y - (float)MapSizePixelsY / Map1.transform.localScale.y * base.camera.orthographicSize));
		CurrentBoundP2 = new Vector2(ReformAngle(CalculateLongitudeFromPixel(CurrentImagePosition.x + (float)MapSizePixelsX / Map1.transform.localScale.x * base.camera.orthographicSize * (float)Screen.width / (float)Screen.height)), CalculateLatitudeFromPixel(CurrentImagePosition.y + (float)MapSizePixelsY / Map1.transform.localScale.y * base.camera.orthographicSize));
		SendMessage("Map_Updated", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Reports whether a screen point lies on an NGUI element. The point is mapped into the NGUI
	/// camera's world, and a ray is cast from z 20 toward negative z for 200 units; any collider
	/// hit counts. Without an NGUI camera, nothing blocks the map.
	/// </summary>
	private bool checkNGui(float x, float y)
	{
		if (NGuiCamera == null)
		{
			return false;
		}
		Vector3 point = NGuiCamera.ScreenToWorldPoint(new Vector3(x, y, 0f));
		Vector3 direction = Vector3.back;
		Ray ray = new Ray(new Vector3(point.x, point.y, 20f), direction);
		if (Physics.Raycast(ray, 200f))
		{
			return true;
		}
		return false;
	}

	protected float ReformAngle(float Angle)
	{
		// Mathf.Repeat brings any angle into 0..360; values above 180 then drop by 360, e.g. 190
		// becomes -170 and -190 becomes 170.
		Angle = Mathf.Repeat(Angle, 360f);
		if (Angle > 180f)
		{
			Angle -= 360f;
		}
		else if (Angle < -180f)
		{
			Angle += 360f;
		}
		return Angle;
	}

	public bool IsInMap(float Latitude, float Longitude)
	{
		// With Polar set, anything within 16 degrees of latitude of the start centre counts as in
		// view, whatever its longitude.
		if (Polar && Mathf.Abs(MapCenterStart.y - Latitude) < 16f)
		{
			return true;
		}
		Vector2 point = new Vector2(Longitude, Latitude);
		if (CurrentBoundP2.x > CurrentBoundP1.x)
		{
			Rect rect = new Rect(CurrentBoundP1.x, CurrentBoundP1.y, CurrentBoundP2.x - CurrentBoundP1.x, CurrentBoundP2.y - CurrentBoundP1.y);
			return rect.Contains(point);
		}
		// When the view straddles the ±180 meridian, the two parts are tested separately, e.g.
		// P1.x 170 and P2.x -170 give 170..180 and -180..-170.
		Rect beforeDateLine = new Rect(CurrentBoundP1.x, CurrentBoundP1.y, 180f - CurrentBoundP1.x, CurrentBoundP2.y - CurrentBoundP1.y);
		Rect afterDateLine = new Rect(-180f, CurrentBoundP1.y, CurrentBoundP2.x + 180f, CurrentBoundP2.y - CurrentBoundP1.y);
		return beforeDateLine.Contains(point) || afterDateLine.Contains(point);
	}

	/// <summary>
	/// Tests against a fixed MapWidth by MapHeight box in degrees around MapCenterStart, ignoring
	/// zoom and panning.
	/// </summary>
	public bool IsInMap2(float Latitude, float Longitude)
	{
		Vector2 point = new Vector2(Longitude, Latitude);
		Rect rect = new Rect(MapCenterStart.x - MapWidth / 2f, MapCenterStart.y - MapHeight / 2f, MapWidth, MapHeight);
		return rect.Contains(point);
	}

	public float CalculatePixelFromLatitude(float lat)
	{
		// Mercator projection: 0.15915494 is 1/(2π), so there are WorldWidthPixels/(2π) pixels per
		// unit of ln((1 + sin φ) / cos φ). With the defaults, latitude 0 maps to 10752/2 = 5376,
		// and the halving is integer division.
		return (float)(WorldHeightPixels / 2) + (float)WorldWidthPixels * 0.15915494f * Mathf.Log((1f + Mathf.Sin(lat * ((float)Math.PI / 180f))) / Mathf.Cos(lat * ((float)Math.PI / 180f)));
	}

	public float CalculateLatitudeFromPixel(float y)
	{
		// Inverse of CalculatePixelFromLatitude: asin(tanh(k)) undoes the log term.
		return Mathf.Asin((float)Math.Tanh(((double)y - (double)(WorldHeightPixels / 2)) / ((double)WorldWidthPixels / (double)((float)Math.PI * 2f)))) * 180f / (float)Math.PI;
	}

	public float CalculatePixelFromLongitude(float lon)
	{
		// Linear mapping: with the default width of 16384, -180 gives 0, 0 gives 8192 and 90 gives
		// 12288.
		return (180f + lon) / 360f * (float)WorldWidthPixels;
	}

	public float CalculateLongitudeFromPixel(float y)
	{
		// Takes a horizontal pixel and does no wrapping, so pixels outside 0..WorldWidthPixels
		// give longitudes outside ±180.
		return -180f + y / (float)WorldWidthPixels * 360f;
	}
}
