using UnityEngine;

public class LoadSceneAuto : MonoBehaviour {
    public string sceneName;
	// Use this for initialization
	void Start () {
        Application.LoadLevel(sceneName);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
