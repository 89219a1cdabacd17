/*
 * A finished drag is handled the same way as a click, by calling OnClick.
 */
using UnityEngine;

public class GUI_NavigationDisplay : MonoBehaviour {
	
	public void OnClick(){
	}
	
	public void OnDragEnd(){
		this.OnClick();
	}
	
}
