/*
 * Replaces the clamped pan with endless horizontal scrolling over two copies of the map, Map1 and
 * Map2, kept side by side one Map1 x-scale apart. SetOffset moves Map1, puts Map2 on the side
 * facing the origin, and swaps the two once Map2 crosses it, moving the pins holder onto the new
 * Map1. RepositionDoubleMap shifts pins that fall far off screen by one map width.
 */
using UnityEngine;

public class MapMoveWorld : MapMove
{
	public GameObject Map2;

	public MapDetail mapDetail;

	/// <summary>
	/// Pins more than 20% of the screen width past either edge move one map width toward the
	/// screen, so they follow the copy in view.
	/// </summary>
	public override void RepositionDoubleMap()
	{
		Transform pinsHolder = MapManager.ActiveMapManager.PinsHolder;
		foreach (Transform item in pinsHolder)
		{
			Vector2 screenPoint = base.camera.WorldToScreenPoint(item.position);
			if (screenPoint.x > (float)Screen.width * 1.2f)
			{
				item.position -= new Vector3(Map1.transform.lossyScale.x, 0f, 0f);
			}
			else if (screenPoint.x < (float)Screen.width * -0.2f)
			{
				item.position += new Vector3(Map1.transform.lossyScale.x, 0f, 0f);
			}
		}
	}

	public override void SetOffset(Vector2 offset)
	{
		if (offset != Vector2.zero)
		{
			mapDetail.isMapMoving(isMoving: true);
			PlayerPrefs.SetFloat("MapMoveWorld_x", offset.x);
			PlayerPrefs.SetFloat("MapMoveWorld_y", offset.y);
			offset = new Vector2(offset.x, Mathf.Clamp(offset.y, (0f - (2f - base.camera.orthographicSize)) / 2f, (2f - base.camera.orthographicSize) / 2f));
			Map1.transform.Translate(new Vector2(offset.x * Map1.transform.localScale.x, offset.y * Map1.transform.localScale.y));
			Map1.transform.position = new Vector3(Map1.transform.position.x, Mathf.Clamp(Map1.transform.position.y, (0f - (1f - base.camera.orthographicSize)) / 2f * Map1.transform.localScale.y, (1f - base.camera.orthographicSize) / 2f * Map1.transform.localScale.y), 0f);
			RepositionDoubleMap();
			Transform pinsHolder = MapManager.ActiveMapManager.PinsHolder;
			if (Map1.transform.position.x < 0f)
			{
				// With an x scale of 1, Map1 at -1.2 puts Map2 at -0.2, which is left of 0, so the
				// two swap and Map1 becomes the copy nearest the centre.
				Map2.transform.position = Map1.transform.position + new Vector3(Map1.transform.localScale.x, 0f, 0f);
				if (Map2.transform.position.x < 0f)
				{
					pinsHolder.parent = null;
					GameObject map = Map1;
					Map1 = Map2;
					Map2 = map;
					pinsHolder.parent = Map1.transform;
				}
			}
			else
			{
				Map2.transform.position = Map1.transform.position - new Vector3(Map1.transform.localScale.x, 0f, 0f);
				if (Map2.transform.position.x > 0f)
				{
					pinsHolder.parent = null;
					GameObject map2 = Map1;
					Map1 = Map2;
					Map2 = map2;
					pinsHolder.parent = Map1.transform;
				}
			}
		}
		else
		{
			mapDetail.isMapMoving(isMoving: false);
		}
		UpdateBounds();
	}
}
