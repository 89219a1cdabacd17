/*
 * Keeps its GameObject across scene loads, then removes only this component.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		Destroy(this);
	}
	
}
