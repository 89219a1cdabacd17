using UnityEngine;

public class GUI_UpdateEvery_Label : UpdateEveryBase {

	protected UILabel label;
	
	// Use this for initialization
	void Awake () {
		label = GetComponent<UILabel>();
	}
}
