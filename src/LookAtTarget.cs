/*
 * Each LateUpdate, eases the object's rotation toward target by speed times frame time, clamped to
 * 1. At speed 8 and 60 fps, that covers about 13% of the remaining angle per frame.
 */
using UnityEngine;

/// <summary>
/// Very simple script that makes the object look at the specified target at all times.
/// </summary>

[AddComponentMenu("NGUI/Examples/Look At Target")]
public class LookAtTarget : MonoBehaviour
{
	public int level = 0;
	public Transform target;
	public float speed = 8f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	// Update the object's rotation every LateUpdate
	void LateUpdate()
	{
		if (target != null)
		{
			Vector3 forward = target.position - mTrans.position;
			float mag = forward.magnitude;

			// Skips near-zero distances, where LookRotation has no usable direction.
			if (mag > 0.001f)
			{
				Quaternion targetRot = Quaternion.LookRotation(forward);
				mTrans.rotation = Quaternion.Slerp(mTrans.rotation, targetRot, Mathf.Clamp01(speed * Time.deltaTime));
			}
		}
	}
}
