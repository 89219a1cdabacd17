/*
 * City pin whose scale is capped at ZoomDetailLimit, so zooming out never enlarges it.
 */
using UnityEngine;

public class PinCity : PinBase {
	override protected void Update ()
	{	
		// For example, camera size 1 with limit 0.35 gives scale 0.35.
		float scale = Mathf.Min(ZoomDetailLimit, MapManager.ActiveMapManager.camera.orthographicSize);
		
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
