/*
 * Chase camera that follows Target from behind. FixedUpdate eases this rig's yaw and height toward
 * a spot currentDistance behind the target, looks ahead of the aircraft along its forward axis
 * with a smoothed roll, then orbits the first child, the camera object, around the target by the
 * pan angle plus aircraft shake. When no pan is applied, the child eases back to its rest pose for
 * TimeBack seconds. A final downward ray keeps the child at least 1 unit above the masked ground.
 * ToggleRotation switches to a slow automatic orbit from farther away.
 */
using UnityEngine;

public class CameraSmooth : MonoBehaviour
{
	public float distance = 10f;
	public float height = 4f;
	public float heightDamping = 3f;

	public float rotationDamping = 2f;
	private float AngleX;
	private float AngleY;
	private float roll;
	private float currentDistance = 10f;
	public float Pause = 1f;
	/// <summary>
	/// Any negative value makes the next zero-pan frame snap the child to rest and set this to 0. A
	/// countdown that drops below zero therefore ends with such a snap, while exactly 0 leaves the
	/// child alone.
	/// </summary>
	private float timeBack = -1f;
	public float TimeBack = 3f;

	public bool rotating;
	
	private Transform cameraObject;
	private float currentRafficaX;
	private float currentRafficaY;
	private float currentX;
	private float currentY;
	private float runningHeight;
	public Transform Target;
	private float factor = 1f;
	private float heightDampingFactor;

	/// <summary>
	/// The camera object must be the first child; ToggleRotation also uses a second child.
	/// </summary>
	private void Awake()
	{
		this.cameraObject = base.transform.GetChild(0);
	}

	private void Start()
	{
		this.currentDistance = this.distance;
		this.runningHeight = this.height;
	}

	public void SmoothIn()
	{
		this.factor = 0.5f;
	}

	public void Reset()
	{
		this.AngleX = 0f;
		this.AngleY = 0f;
		this.currentX = 0f;
		this.currentY = 0f;
		if (base.transform.childCount > 0)
		{
			this.cameraObject = base.transform.GetChild(0);
			this.cameraObject.localPosition = Vector3.zero;
			this.cameraObject.localRotation = Quaternion.identity;
		}
		this.runningHeight = this.height;
	}

	public void SetPanAngle(Vector2 PanAngle)
	{
		if (!this.rotating)
		{
			this.AngleX = PanAngle.x;
			this.AngleY = PanAngle.y;
		}
	}

	public void ToggleRotation()
	{
		this.rotating = !this.rotating;
		if (this.rotating)
		{
			this.AngleX = 0f;
			this.AngleY = 0f;
			this.currentX = 0f;
			this.currentY = 0f;
			this.cameraObject.localPosition = Vector3.zero;
			base.transform.GetChild(1).localPosition = Vector3.zero;
			this.cameraObject.localRotation = Quaternion.identity;
			base.transform.GetChild(1).localRotation = Quaternion.identity;
			this.runningHeight = this.height;
			// Automatic rotation views from 60 units instead of distance.
			this.currentDistance = 60f;
		}
		else
		{
			this.AngleX = 0f;
			this.AngleY = 0f;
			this.currentX = 0f;
			this.currentY = 0f;
			this.cameraObject.localPosition = Vector3.zero;
			base.transform.GetChild(1).localPosition = Vector3.zero;
			this.cameraObject.localRotation = Quaternion.identity;
			base.transform.GetChild(1).localRotation = Quaternion.identity;
			this.runningHeight = this.height;
			this.currentDistance = this.distance;
			this.SmoothIn();
		}
	}
	
	private void FixedUpdate()
	{
		this.roll = Mathf.LerpAngle(this.roll, this.Target.transform.eulerAngles.z, Time.deltaTime * 4f);
		// The result ranges from 1 to 4. At speed 100 or more it is 1, speed 80 gives (100 - 80) /
		// 10 + 1 = 3, and speed 70 or less gives 4.
		this.heightDamping = 1f + Mathf.Min(3f, Mathf.Max(0f, (100f - Level.ActiveLevel.ActiveAircraft.Velocita) / 10f));
		float targetYaw = this.Target.transform.eulerAngles.y;
		// Height is measured at a point 0.85 * distance behind the aircraft along its forward
		// axis, so a nose-up aircraft lowers the camera; runningHeight is then added.
		float targetHeight = (this.Target.transform.position - this.Target.transform.forward * this.distance * 0.85f).y + this.runningHeight;
		float currentYaw = base.transform.eulerAngles.y;
		float currentHeight = base.transform.position.y;
		currentYaw = Mathf.LerpAngle(currentYaw, targetYaw, this.rotationDamping * Time.deltaTime);
		if (!Level.ActiveLevel.ActiveAircraft.Vertical)
		{
			// Faster flight tightens height following; at speed 330 the target gains 6.
			this.heightDampingFactor = Mathf.Lerp(this.heightDampingFactor, this.heightDamping + Level.ActiveLevel.ActiveAircraft.Velocita / 330f * 6f, Time.deltaTime * 5f);
		}
		else
		{
			// In vertical flight, height following eases toward a fixed factor of 20.
			this.heightDampingFactor = Mathf.Lerp(this.heightDampingFactor, 20f, Time.deltaTime);
		}
		currentHeight = Mathf.Lerp(currentHeight, targetHeight, this.heightDampingFactor * Time.deltaTime);
		Quaternion rotation = Quaternion.Euler(0f, currentYaw, 0f);
		Vector3 position = this.Target.transform.position - rotation * Vector3.forward * this.currentDistance;
		position = new Vector3(position.x, currentHeight, position.z);
		this.factor = Mathf.Lerp(this.factor, 1f, Time.deltaTime);
		this.factor = 1f;
		base.transform.position = Vector3.Lerp(base.transform.position, position, this.factor);
		// The look point is at least 15 units ahead. Above speed 37.5 it grows as 2 * speed - 60,
		// so speed 100 gives 140.
		float lookDistance = Mathf.Max(15f, Level.ActiveLevel.ActiveAircraft.Velocita * 2f - 60f);
		Vector3 lookTarget = this.Target.transform.position + this.Target.transform.forward * lookDistance;
		base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.LookRotation(lookTarget - base.transform.position) * Quaternion.Euler(0f, 0f, this.roll), 3f * Time.deltaTime);
		if (rotating)
		{
			this.AngleY = 0;
			// AngleX advances 0.2 per second, which the * 180 below turns into an orbit of about
			// 36 degrees per second.
			this.AngleX += Time.deltaTime / 5.0f;
		}
		this.currentRafficaX = Mathf.Lerp(this.currentRafficaX, Level.ActiveLevel.ActiveAircraft.effettoRafficaX / 240f, Time.deltaTime * 2f);
		this.currentRafficaY = Mathf.Lerp(this.currentRafficaY, Level.ActiveLevel.ActiveAircraft.effettoRafficaY / 240f, Time.deltaTime * 2f);
		float totalAngleX = this.AngleX + this.currentRafficaX;
		float totalAngleY = this.AngleY + this.currentRafficaY;
		// The rest branches run only when the summed angles are exactly zero.
		if (totalAngleX == 0f && totalAngleY == 0f)
		{
			if (this.timeBack < 0f)
			{
				this.timeBack = 0f;
				this.cameraObject.localPosition = Vector3.zero;
				this.cameraObject.localRotation = Quaternion.identity;
				this.runningHeight = this.height;
			}
			else if (this.timeBack > 0f)
			{
				this.timeBack -= Time.deltaTime;
				this.currentX = 0f;
				this.currentY = 0f;
				this.cameraObject.localPosition = Vector3.Lerp(this.cameraObject.localPosition, Vector3.zero, Time.deltaTime * 3f);
				this.cameraObject.localRotation = Quaternion.Lerp(this.cameraObject.localRotation, Quaternion.identity, Time.deltaTime * 3f);
				this.runningHeight = Mathf.Lerp(this.runningHeight, this.height, Time.deltaTime * 3f);
			}
		}
		else
		{
			this.timeBack = this.TimeBack;
			// A pan of 1 orbits the camera 180 degrees horizontally around the target but tilts it
			// only 20 degrees vertically.
			this.currentX = Mathf.Lerp(this.currentX, totalAngleX * 180f, Time.deltaTime * 3f);
			this.currentY = Mathf.Lerp(this.currentY, totalAngleY * 20f, Time.deltaTime * 3f);
			// The child is reset before rotating, so each frame's orbit is absolute rather than
			// cumulative.
			this.cameraObject.localPosition = Vector3.zero;
			this.cameraObject.localRotation = Quaternion.identity;
			// The pivot is the target position advanced by one frame of aircraft velocity.
			this.cameraObject.RotateAround(this.Target.position + Level.ActiveLevel.ActiveAircraft.Velocity * Time.deltaTime, Level.ActiveLevel.ActiveAircraft.transform.right, this.currentY);
			this.cameraObject.RotateAround(this.Target.position + Level.ActiveLevel.ActiveAircraft.Velocity * Time.deltaTime, base.transform.up, -this.currentX);
		}
		// The ray starts 100 above the camera and is 200 long, so it finds ground up to 100 below
		// the camera.
		Ray ray = new Ray(new Vector3(this.cameraObject.position.x, this.cameraObject.position.y + 100f, this.cameraObject.position.z), Vector3.down);
		RaycastHit raycastHit;
		int layerMask = 40960;
		if (Physics.Raycast(ray, out raycastHit, 200f, layerMask) && raycastHit.point.y + 1f > this.cameraObject.position.y)
		{
			this.cameraObject.position = new Vector3(this.cameraObject.position.x, raycastHit.point.y + 1f, this.cameraObject.position.z);
		}
	}
}
