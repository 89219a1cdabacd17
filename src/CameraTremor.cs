/*
 * Jitters the camera around the local position captured in Awake, with amplitude following the
 * state manager's structure and ground structure tension, each eased over time.
 */
using UnityEngine;

public class CameraTremor : MonoBehaviour {

	private float currentTremor;
	private float currentGroundEffect;
    public float generalAmount = 0.04f;

	private Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {
		// The second check keeps the shake running while the eased value decays after tension
		// drops to zero.
		if(StateManager.ActiveStateManager.StructureTension > 0f || currentTremor > 0f)
		{
			currentTremor = Mathf.Lerp(currentTremor, StateManager.ActiveStateManager.StructureTension, Time.deltaTime);

			// Each axis gets an independent offset within ±generalAmount*currentTremor, e.g. ±0.04
			// at tension 1; it replaces the previous offset.
			transform.localPosition = startPosition + new Vector3(UnityEngine.Random.Range(-generalAmount*currentTremor, generalAmount*currentTremor),
			                                             UnityEngine.Random.Range(-generalAmount*currentTremor, generalAmount*currentTremor), 
			                                            UnityEngine.Random.Range(-generalAmount*currentTremor, generalAmount*currentTremor));
		}

		if(StateManager.ActiveStateManager.GroundStructureTension > 0f || currentGroundEffect > 0f)
		{
			currentGroundEffect = Mathf.Lerp(currentGroundEffect, StateManager.ActiveStateManager.GroundStructureTension, Time.deltaTime*2f);
			
			Vector3 offset = (startPosition - transform.localPosition)*0.5f + new Vector3(UnityEngine.Random.Range(-generalAmount*currentGroundEffect, generalAmount*currentGroundEffect),
			                                                                               UnityEngine.Random.Range(-generalAmount*currentGroundEffect, generalAmount*currentGroundEffect), 
			                                                                               UnityEngine.Random.Range(-generalAmount*currentGroundEffect, generalAmount*currentGroundEffect));

			// Unlike the block above, this adds to the current position: a pull back by half the
			// present displacement plus new jitter, scaled by deltaTime.
			transform.localPosition = transform.localPosition + offset*Time.deltaTime;
		}
	}
}
