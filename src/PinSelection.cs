/*
 * Selection pin whose scale is clamped between ZoomDetailUpLimit and ZoomDetailLimit.
 */
using UnityEngine;

public class PinSelection : PinBase {

	public float ZoomDetailUpLimit = 0.02f;
	override protected void Update ()
	{	
		// For example, with limits 0.02 and 0.35, a size of 0.01 gives 0.02 and 0.5 gives 0.35.
		float scale = Mathf.Max(Mathf.Min(ZoomDetailLimit, MapManager.ActiveMapManager.camera.orthographicSize), ZoomDetailUpLimit);
		
		Main.transform.localScale = new Vector3(scale, scale, 1f);
		if(MapManager.ActiveMapManager.camera.orthographicSize > ZoomDetailLimit)
		{
			zoomDetailed = false;
		}
		else
		{
			zoomDetailed = true;
		}
	}
}
