/*
 * Toggles the first child's active state at random intervals; the first toggle comes after every
 * to 2×every seconds, later ones after every to 1.1×every.
 */
using UnityEngine;

public class LightIntermittence : MonoBehaviour
{
	private float nextTime;

	public float every = 0.5f;

	private void Start()
	{
		this.nextTime = Time.time + Random.Range(this.every, this.every * 2f);
	}

    private void Update()
    {
        if (Time.time > this.nextTime)
        {
            this.nextTime = Time.time + Random.Range(this.every, this.every * 1.1f);
            base.transform.GetChild(0).gameObject.SetActive(!base.transform.GetChild(0).gameObject.activeSelf);
        }
    }
}
