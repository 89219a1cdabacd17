/*
 * Turns touch or mouse drags that start inside either of two screen rectangles into a pan angle
 * and zoom for the active input manager, and aims this cockpit view from its own pan angle plus an
 * aircraft shake offset. Each drag builds a temporary delta on top of a committed target. On
 * release the delta is folded into the target, while a tap with no drag resets both to zero.
 * Update does nothing unless the game is playing and unpaused, and it skips input handling when
 * remote controlled.
 */
using System;
using UnityEngine;

public class CameraCockpitTouch : MonoBehaviour
{
	/// <summary>
	/// Becomes true once the pointer has moved more than 0.05 in normalized screen units from its
	/// start, so a short tap is told apart from a drag.
	/// </summary>
	protected bool dragging;
	protected float initialDistance;
	/// <summary>
	/// TargetZoom and TargetPan are the committed values, each clamped to [-1, 1]; the Delta fields
	/// hold the live offset of the drag in progress and are added to them on release.
	/// </summary>
	protected float TargetZoom;
	protected float TargetZoomDelta;
	public Rect rectBoundingBox = new Rect(0f, 0f, 1f, 1f);
	public Rect rectBoundingBox1 = new Rect(0f, 0f, 1f, 1f);
	private float currentRafficaX;
	private float currentRafficaY;
	/// <summary>
	/// -1 when no mouse button is held, 0 for the left button (pan), 1 for the right button (zoom).
	/// </summary>
	protected int mousedown = -1;
	/// <summary>
	/// Touch ids of the pan finger and the optional pinch finger; -1 means none.
	/// </summary>
	protected int fingerId1 = -1;
	protected int fingerId2 = -1;
	private float AngleX;
	private float AngleY;
	protected Vector2 firstTouchPosition = Vector2.zero;
	protected Vector2 secondTouchPosition = Vector2.zero;
	protected Vector2 TargetPan = Vector2.zero;
	protected Vector2 TargetPanDelta = Vector2.zero;

	/// <summary>
	/// Stores the angle that Update turns into this transform's rotation; it is kept separate from
	/// the pan that touch input sends to the input manager.
	/// </summary>
	public void SetPanAngle(Vector2 PanAngle)
	{
		this.AngleX = PanAngle.x;
		this.AngleY = PanAngle.y;
	}

	private void Start()
	{
	}

	private void RemoveToDebug_OnGUI()
	{
		Texture2D texture2D = new Texture2D(1, 1);
		texture2D.SetPixel(0, 0, new Color(1f, 0f, 0f, 0.25f));
		texture2D.Apply();
		GUI.skin.box.normal.background = texture2D;
		GUI.Box(new Rect(this.rectBoundingBox.min.x, (float)Screen.height - this.rectBoundingBox.yMax, this.rectBoundingBox.width, this.rectBoundingBox.height), GUIContent.none);
		texture2D.SetPixel(0, 0, new Color(1f, 1f, 0f, 0.25f));
		texture2D.Apply();
		GUI.Box(new Rect(this.rectBoundingBox1.min.x, (float)Screen.height - this.rectBoundingBox1.yMax, this.rectBoundingBox1.width, this.rectBoundingBox1.height), GUIContent.none);
	}

	/// <summary>
	/// Drops any drag or pinch in progress and returns the zoom and pan targets to zero, so the
	/// next touch starts fresh.
	/// </summary>
	public void Reset()
	{
		this.TargetZoom = 0f;
		this.TargetZoomDelta = 0f;
		this.TargetPan = Vector2.zero;
		this.TargetPanDelta = Vector2.zero;
		this.dragging = false;
		this.mousedown = -1;
		this.initialDistance = 0f;
		this.fingerId1 = -1;
		this.fingerId2 = -1;
	}

	protected virtual void Update()
	{
		if (Master.GameState != eGameState.PLAYING || Master.Paused)
		{
			return;
		}
		if (!Master.RemoteControlled)
		{
			if (!Master.InputKeyboard)
			{
				Touch[] touches = Input.touches;
				for (int i = 0; i < touches.Length; i++)
				{
					Touch touch = touches[i];
					switch (touch.phase)
					{
					case TouchPhase.Began:
						// A Began touch outside both rectangles is ignored. Once a second finger
						// is held, another new finger overwrites it.
						if (this.rectBoundingBox.Contains(touch.position) || this.rectBoundingBox1.Contains(touch.position))
						{
							if (this.fingerId1 == -1)
							{
								// Positions are normalized by screen size, so on-screen points
								// fall in 0..1; the clamp to [-1, 1] only limits points outside
								// the screen.
								this.firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(touch.position.y / (float)Screen.height, -1f, 1f));
								this.fingerId1 = touch.fingerId;
							}
							else
							{
								this.secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(touch.position.y / (float)Screen.height, -1f, 1f));
								this.fingerId2 = touch.fingerId;
							}
						}
						break;
					case TouchPhase.Moved:
						if (this.fingerId2 == -1)
						{
							if (touch.fingerId == this.fingerId1)
							{
								// The delta is start minus current, so dragging right gives
								// negative x. Times 5, a drag across a tenth of the screen moves
								// the pan by 0.5.
								Vector2 touchDelta = this.firstTouchPosition - new Vector2(Mathf.Clamp(touch.position.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(touch.position.y / (float)Screen.height, -1f, 1f));
								if (!this.dragging && touchDelta.magnitude > 0.05f)
								{
									this.dragging = true;
								}
								if (this.dragging)
								{
									this.TargetPanDelta = touchDelta * 5f;
								}
							}
						}
						else
						{
							// With two fingers down, movement only updates both positions; the
							// zoom delta is computed after the loop from the distance between
							// them.
							this.dragging = true;
							if (touch.fingerId == this.fingerId1)
							{
								this.firstTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(touch.position.y / (float)Screen.height, -1f, 1f));
							}
							else if (touch.fingerId == this.fingerId2)
							{
								this.secondTouchPosition = new Vector2(Mathf.Clamp(touch.position.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(touch.position.y / (float)Screen.height, -1f, 1f));
							}
						}
						break;
					case TouchPhase.Ended:
					case TouchPhase.Canceled:
						if (touch.fingerId == this.fingerId1)
						{
							// A pan finger lifted without dragging counts as a tap and recenters
							// both pan and zoom.
							if (!this.dragging)
							{
								this.TargetPan = Vector2.zero;
								this.TargetZoom = 0f;
							}
							else
							{
								this.TargetPan = new Vector2(Mathf.Clamp(this.TargetPan.x + this.TargetPanDelta.x, -1f, 1f), Mathf.Clamp(this.TargetPan.y + this.TargetPanDelta.y, -1f, 1f));
							}
							this.TargetPanDelta = Vector2.zero;
							this.dragging = false;
							this.fingerId1 = -1;
						}
						if (touch.fingerId == this.fingerId2)
						{
							// Releasing the second finger commits the pinch into TargetZoom and
							// clears initialDistance, so the next pinch measures a new baseline.
							this.TargetZoom = Mathf.Clamp(this.TargetZoom + this.TargetZoomDelta, -1f, 1f);
							this.initialDistance = 0f;
							this.TargetZoomDelta = 0f;
							this.secondTouchPosition = Vector2.zero;
							this.fingerId2 = -1;
						}
						break;
					}
				}
				if (this.fingerId2 > -1)
				{
					// An initialDistance of 0 marks the first frame of a pinch. For example,
					// fingers starting 0.4 apart and moving to 0.3 give (0.4 - 0.3) * 5 = 0.5, so
					// pinching in raises the zoom.
					if (this.initialDistance == 0f)
					{
						this.initialDistance = Vector2.Distance(this.firstTouchPosition, this.secondTouchPosition);
					}
					this.TargetZoomDelta = (this.initialDistance - Vector2.Distance(this.firstTouchPosition, this.secondTouchPosition)) * 5f;
				}
			}
			else if (this.mousedown == -1)
			{
				if (Input.GetMouseButtonDown(0))
				{
					// A press outside both rectangles returns from Update early, which also skips
					// this frame's smoothing and rotation.
					if (!this.rectBoundingBox.Contains(Input.mousePosition) && !this.rectBoundingBox1.Contains(Input.mousePosition))
					{
						return;
					}
					this.mousedown = 0;
					this.firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(Input.mousePosition.y / (float)Screen.height, -1f, 1f));
				}
				if (Input.GetMouseButtonDown(1))
				{
					if (!this.rectBoundingBox.Contains(Input.mousePosition) && !this.rectBoundingBox1.Contains(Input.mousePosition))
					{
						return;
					}
					this.mousedown = 1;
					this.firstTouchPosition = new Vector2(Mathf.Clamp(Input.mousePosition.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(Input.mousePosition.y / (float)Screen.height, -1f, 1f));
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
				{
					if (!this.dragging)
					{
						this.TargetPan = Vector2.zero;
						this.TargetZoom = 0f;
					}
					else
					{
						this.TargetPan = new Vector2(Mathf.Clamp(this.TargetPan.x + this.TargetPanDelta.x, -1f, 1f), Mathf.Clamp(this.TargetPan.y + this.TargetPanDelta.y, -1f, 1f));
						this.TargetZoom = Mathf.Clamp(this.TargetZoom + this.TargetZoomDelta, -1f, 1f);
					}
					this.TargetPanDelta = Vector2.zero;
					this.TargetZoomDelta = 0f;
					this.mousedown = -1;
					this.dragging = false;
					// Returning here skips this frame's smoothing and rotation update.
					return;
				}
				Vector2 mouseDelta = this.firstTouchPosition - new Vector2(Mathf.Clamp(Input.mousePosition.x / (float)Screen.width, -1f, 1f), Mathf.Clamp(Input.mousePosition.y / (float)Screen.height, -1f, 1f));
				if (!this.dragging && mouseDelta.magnitude > 0.05f)
				{
					this.dragging = true;
				}
				if (this.dragging)
				{
					if (this.mousedown == 0)
					{
						this.TargetPanDelta = mouseDelta * 5f;
					}
					if (this.mousedown == 1)
					{
						// A right-button drag zooms using horizontal movement only.
						this.TargetZoomDelta = mouseDelta.x * 5f;
					}
				}
			}
			// With t = deltaTime * 5, each frame at 60 fps moves the value about 8% of the way
			// toward the clamped target plus the live delta.
			InputManager.ActiveInputManager.PanAngle = Vector2.Lerp(InputManager.ActiveInputManager.PanAngle, new Vector2(Mathf.Clamp(this.TargetPan.x + this.TargetPanDelta.x, -1f, 1f), Mathf.Clamp(this.TargetPan.y + this.TargetPanDelta.y, -1f, 1f)), Time.deltaTime * 5f);
			InputManager.ActiveInputManager.Zoom = Mathf.Lerp(InputManager.ActiveInputManager.Zoom, Mathf.Clamp(this.TargetZoom + this.TargetZoomDelta, -1f, 1f), Time.deltaTime * 5f);
		}
		// The aircraft's shake offsets, scaled by 1/20, are eased in slowly and added to the pan
		// angle. Yaw takes x negated and scaled by 28 degrees, and pitch takes y scaled by 30
		// degrees.
		this.currentRafficaX = Mathf.Lerp(this.currentRafficaX, Level.ActiveLevel.ActiveAircraft.effettoRafficaX / 20f, Time.deltaTime * 0.5f);
		this.currentRafficaY = Mathf.Lerp(this.currentRafficaY, Level.ActiveLevel.ActiveAircraft.effettoRafficaY / 20f, Time.deltaTime * 0.5f);
		base.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(base.transform.localEulerAngles.x, (this.AngleY + this.currentRafficaY) * 30f, Time.deltaTime * 5f), Mathf.LerpAngle(base.transform.localEulerAngles.y, -(this.currentRafficaX + this.AngleX) * 28f, Time.deltaTime * 5f), 0f);
		// The cockpit camera copies this rotation every frame.
		Level.ActiveLevel.CockpitCamera.transform.localEulerAngles = base.transform.localEulerAngles;
	}

}
