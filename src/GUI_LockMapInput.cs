/*
 * Freezes map movement while this widget is held pressed and unfreezes it on release.
 */
using UnityEngine;

public class GUI_LockMapInput : MonoBehaviour {
	public MapManager map;

	void OnPress(bool isPressed){
		map.MapMove.Frozen = isPressed;
	}
}
