using UnityEngine;


public class UseBlurerTexture :MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<UITexture>().mainTexture=Master.blurTexture;
	}
	
}
