/*
 * Shows the first child while the key bound to "KeyHelp" is held and hides it on release; the key
 * is resolved once in Start.
 */
using UnityEngine;

public class GUI_ShowHelp : MonoBehaviour {
	
	private KeyCode keyHelp;
	
	void Start(){
		keyHelp = InputKeys.getKeyCodeOf("KeyHelp");
	}
	
	void Update () {
		if (Input.GetKeyDown(keyHelp)) {
			this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		if (Input.GetKeyUp(keyHelp)) {
			this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
