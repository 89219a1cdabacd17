/*
 * Moves the title's anchor offset horizontally with its parent's x position, scaled by the screen
 * aspect ratio.
 */
using UnityEngine;

public class SliderTitle : MonoBehaviour
{
	UIAnchor		anchor;
	
	float factor;
	
	void Start () 
	{
		anchor = GetComponent<UIAnchor>();
		factor = (float)Screen.width/Screen.height;
	}
	

	void Update () 
	{
		// With aspect 16/9 (about 1.78), parent x 0 gives 500 and x -1.78 gives 0; the result is
		// clamped to ±1000.
		anchor.relativePixelOffset = new Vector2(Mathf.Clamp((transform.parent.position.x+factor)/(factor*2)*1000f, -1000f, 1000f), anchor.relativePixelOffset.y);
	}
}
