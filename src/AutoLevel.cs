/*
 * Sets this object onto the ground below it. After 0.2 s it casts a ray straight down from height
 * 10000 against the masked layers and sets its y to the hit point, never below 0. It repeats this
 * once after 3 more seconds.
 */
using System.Collections;
using UnityEngine;

public class AutoLevel : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.2f);
		Ray ray = new Ray(new Vector3(base.transform.position.x, 10000f, base.transform.position.z), Vector3.down);
		int layerMask = 32768;
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit, 20000f, layerMask))
		{
			base.transform.position = new Vector3(base.transform.position.x, Mathf.Max(0f, raycastHit.point.y), base.transform.position.z);
		}
		yield return new WaitForSeconds(3f);
		ray = new Ray(new Vector3(base.transform.position.x, 10000f, base.transform.position.z), Vector3.down);
		if (Physics.Raycast(ray, out raycastHit, 20000f, layerMask))
		{
			base.transform.position = new Vector3(base.transform.position.x, Mathf.Max(0f, raycastHit.point.y), base.transform.position.z);
		}
	}
}
