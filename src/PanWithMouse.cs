/*
 * Tilts the object slightly away from its starting rotation, following the mouse. The cursor's
 * offset from the screen centre, scaled by range and clamped to ±1, is eased in over real time. It
 * maps to at most degrees.x of yaw and degrees.y of pitch.
 */
using UnityEngine;

/// <summary>
/// Very simple script that causes the object to pan in response to mouse movement.
/// </summary>

[AddComponentMenu("NGUI/Examples/Pan With Mouse")]
public class PanWithMouse : MonoBehaviour
{
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;

	Transform mTrans;
	Quaternion mStart;
	Vector2 mRot = Vector2.zero;

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
	}

	void Update ()
	{
		float delta = RealTime.deltaTime;

		Vector3 pos = Input.mousePosition;
		float halfWidth = Screen.width * 0.5f;
		float halfHeight = Screen.height * 0.5f;

		if (range < 0.1f) range = 0.1f;
		// Example: with range 0.5 and the cursor at three quarters of the width, x is 0.25W / 0.5W
		// / 0.5 = 1, which gives full yaw.
		float x = Mathf.Clamp((pos.x - halfWidth) / halfWidth / range, -1f, 1f);
		float y = Mathf.Clamp((pos.y - halfHeight) / halfHeight / range, -1f, 1f);

		mRot = Vector2.Lerp(mRot, new Vector2(x, y), delta * 5f);
		mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
	}
}
