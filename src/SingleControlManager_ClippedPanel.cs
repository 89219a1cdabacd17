/*
 * Converts a clipped panel and a list of its child widgets from unit layout to real size. It moves
 * the panel to its target position, then multiplies the clip size and each child's width, height
 * and local position by the ratio from getScaleRatio.
 */
using UnityEngine;

public class SingleControlManager_ClippedPanel: SingleControlManager {
	private UIPanel panel;
	
	[System.Serializable]
	public class ManagedClippedChild {
		public UIWidget widget;
		public Rect sizeAndPosition;
	}
	
	public ManagedClippedChild[] clippedChild;
	
	public Vector2 panelClipSize;
	
	override public void SetupPositionAndScale() {
		transform.localPosition = getTargetPos();
		
		float unitaryToRealSize = getScaleRatio();
		panel = GetComponent<UIPanel>();
		
		// The clip stays centred on the panel origin and only its size scales, e.g. panelClipSize
		// (200,100) at ratio 1.5 gives a 300x150 clip.
		panel.clipRange = new Vector4(
			0f, 
			0f,
			panelClipSize.x * unitaryToRealSize,
			panelClipSize.y * unitaryToRealSize);
		
		if (clippedChild != null && clippedChild.Length > 0) {
			foreach (ManagedClippedChild child in clippedChild) {
				// The int cast truncates, so 10.9 real pixels become 10.
				child.widget.width = (int)(child.sizeAndPosition.width * unitaryToRealSize);
				child.widget.height = (int)(child.sizeAndPosition.height * unitaryToRealSize);
				child.widget.transform.localPosition = new Vector3(
					child.sizeAndPosition.x,
					child.sizeAndPosition.y,
					0f) * unitaryToRealSize; 
			}
		}
	}
}
