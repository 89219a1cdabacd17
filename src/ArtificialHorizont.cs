/*
 * Keeps this object level, copying only its parent's world yaw each physics step.
 */
using UnityEngine;

public class ArtificialHorizont : MonoBehaviour {

	void FixedUpdate()
	{
		transform.eulerAngles = new Vector3(0f, transform.parent.eulerAngles.y, 0f);
	}
}
