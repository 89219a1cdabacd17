/*
 * Orbits this object around a target at 30 degrees per second from a random start angle, 65 units
 * out and 25 units up, always facing the target. The target is the active aircraft unless one is
 * assigned.
 */
using UnityEngine;

public class RotateAR2 : MonoBehaviour
{
	float angle = 0;
	public Transform target;
	void OnEnable ()
	{
		angle = Random.Range (0f, 360f);
		if (target == null)
						target = Level.ActiveLevel.ActiveAircraft.transform;
	}

	void Update ()
	{
		angle += Time.deltaTime * 30;
		Vector3 tPosition = target.position + Quaternion.Euler (0, angle, 0) * Vector3.forward * 65 + Vector3.up * 25;

		float YFloor = 0;

		Ray ray = new Ray (new Vector3 (tPosition.x, 0, tPosition.z), Vector3.up);
		RaycastHit hit;
		// An upward ray from height 0 finds a surface above; if the orbit point is less than 5
		// units over it, the point is moved to 10 units over it.
		if (Physics.Raycast (ray, out hit, 10000.0f))
			YFloor = hit.point.y;

		if (tPosition.y < YFloor + 5)
			tPosition = new Vector3 (tPosition.x, YFloor + 10, tPosition.z);

		transform.position = tPosition;
		transform.LookAt (target.position);

	}
}
