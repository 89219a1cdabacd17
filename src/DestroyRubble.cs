/*
 * Waits time seconds, stops particle emission, waits maxTime more, then destroys the whole object
 * during the loop's first pass.
 */
using System.Collections;

using UnityEngine;

public class DestroyRubble : MonoBehaviour
{
	public ParticleEmitter[] particleEmitters;
	public float time;
	public float maxTime = 3.0f;


	private IEnumerator Start()
	{
		yield return new WaitForSeconds(time);
		for (int i = 0; i < particleEmitters.Length; i++)
		{
			particleEmitters[i].emit = false;
			yield return new WaitForSeconds(maxTime);

			Object.Destroy(gameObject);
		}
	}
}
