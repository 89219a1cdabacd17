using UnityEngine;

public class GUI_Wind_Amount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		this.GetComponent<UILabel>().text = Level.ActiveLevel.SettingsWind + " KNOTS";
	}
	
}
