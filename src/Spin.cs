/*
 * Rotates the object by rotationsPerSecond full turns per second on each axis. It rotates the
 * transform in Update, or uses MoveRotation in FixedUpdate when a rigidbody was found at Start.
 * With 0.1 on y, a 0.02 s step turns it 0.72 degrees.
 */
using UnityEngine;

/// <summary>
/// Very simple script that will rotate an object at a specified speed.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	Rigidbody mRb;
	Transform mTrans;

	void Start ()
	{
		mTrans = transform;
		mRb = rigidbody;
	}

	void Update ()
	{
		if (mRb == null) ApplyDelta(Time.deltaTime);
	}

	void FixedUpdate ()
	{
		if (mRb != null) ApplyDelta(Time.deltaTime);
	}

	/// <summary>
	/// Rotate the object by the specified amount, taking rigidbody into consideration.
	/// </summary>

	public void ApplyDelta (float delta)
	{
		delta *= 360f;
		Quaternion rot = Quaternion.Euler(rotationsPerSecond * delta);

		if (mRb == null)
		{
			mTrans.rotation = mTrans.rotation * rot;
		}
		else mRb.MoveRotation(mRb.rotation * rot);
	}
}
