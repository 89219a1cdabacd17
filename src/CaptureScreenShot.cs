using UnityEngine;

public class CaptureScreenShot : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        Destroy(gameObject);
	}
}
