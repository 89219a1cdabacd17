/*
 * Draws the flight plan as line segments on several horizontal copies of the map, one per index
 * from fromMapIndex to toMapIndex, each 4 world units apart. DrawRoute clears the RLineRender,
 * adds a segment for each pair of consecutive plan points and builds the mesh. It runs on Start,
 * on RouteChanged, and on Map_EndMove when the camera size has changed.
 */
using System.Linq;
using UnityEngine;

public class MapRoute : MonoBehaviour
{
	public Transform Map1;

	public MapManager mapManager;

	public RLineRender lineRendererMap1;

	public int fromMapIndex = -1;

	public int toMapIndex = 1;

	private float lastCameraSize = -1f;

	private void Start()
	{
		DrawRoute();
	}

	public void DrawRoute()
	{
		lineRendererMap1.Clear();
		if (Master.FlyPlan.Points.Count > 1)
		{
			for (int i = fromMapIndex; i <= toMapIndex; i++)
			{
				bool first = true;
				Vector2 coordinate = Master.FlyPlan.Points.First().Coordinate;
				Vector3 transformedPoint = getTransformedPoint(coordinate, i);
				for (int j = 1; j < Master.FlyPlan.Points.Count; j++)
				{
					Vector2 coordinate2 = Master.FlyPlan.Points.ElementAt(j).Coordinate;
					Vector2 wrapped = coordinate2;
					// A segment crossing the date line is drawn to the point shifted by 360
					// degrees when that is shorter, e.g. -170 to 170 ends at -190; the next
					// segment still starts from the unshifted point.
					if (coordinate.x < -100f && coordinate2.x > 100f)
					{
						if (Mathf.Abs(coordinate.x - (coordinate2.x - 360f)) < Mathf.Abs(coordinate.x - coordinate2.x))
						{
							wrapped = coordinate2 - new Vector2(360f, 0f);
						}
					}
					else if (coordinate.x > 100f && coordinate2.x < -100f && Mathf.Abs(coordinate.x - (coordinate2.x + 360f)) < Mathf.Abs(coordinate.x - coordinate2.x))
					{
						wrapped = coordinate2 + new Vector2(360f, 0f);
					}
					Vector3 transformedPoint2 = getTransformedPoint(wrapped, i);
					// Line width grows with zoom as 0.005 + 0.1 × camera size, 0.105 at size 1,
					// which is why Map_EndMove redraws after a size change.
					lineRendererMap1.AddLine(transformedPoint, transformedPoint2, 0.005f + mapManager.camera.orthographicSize * 0.1f, !first);
					if (first)
					{
						first = false;
					}
					transformedPoint = getTransformedPoint(coordinate2, i);
					coordinate = coordinate2;
				}
			}
		}
		lineRendererMap1.BuildMesh();
		lastCameraSize = mapManager.camera.orthographicSize;
	}

	public Vector3 getTransformedPoint(Vector2 LonLat, int lato)
	{
		return lineRendererMap1.transform.InverseTransformPoint(Vector3.right * lato * 4f + Map1.transform.position + mapManager.CalculateRelativePosition(LonLat.y, LonLat.x)) + Vector3.back * 5f;
	}

	public void Map_EndMove()
	{
		if (lastCameraSize != mapManager.camera.orthographicSize)
		{
			DrawRoute();
		}
	}

	public void RouteChanged()
	{
		DrawRoute();
	}
}
