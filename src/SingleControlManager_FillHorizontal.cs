/*
 * Keeps the base height but makes the target width the full screen width.
 */
using UnityEngine;

public class SingleControlManager_FillHorizontal : SingleControlManager {
	override public Vector2 getTargetSize() {
		Vector2 size = base.getTargetSize();
		size = new Vector2(Screen.width, size.y);
		return size;
	}
}
