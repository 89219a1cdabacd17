using UnityEngine;

public class TestImbardata : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	    if(Time.time>2)
        {
            GameObject f18 = Level.ActiveLevel.ActiveAircraft.gameObject;
            f18.SetActive(false);
            enabled = false;
        }
	}
}
