/*
 * Draws lines as flat bands of the given width: line k is the quad of vertices 4k (start + side),
 * 4k+1 (start - side), 4k+2 (end + side) and 4k+3 (end - side), where the side runs across the
 * line and across Normal (up for lines over the ground, back for lines on the map). A line that
 * continues the previous one, from where that one ended, shares its start with that end.
 */
using UnityEngine;

public class RLineRender : RQuadsRender
{
	public Vector3 Normal = Vector3.up;

	public void AddLine(Vector3 start, Vector3 end, float width, bool continuePrevious)
	{
		Vector3 side = Vector3.Cross(end - start, Normal).normalized * width / 2f;
		int first = vertexList.Count;

		AddQuad(start - side, end - start, side * 2f, true, Vector2.zero, Vector2.one);

		if (continuePrevious && first >= 4 && (vertexList[first - 2] + vertexList[first - 1]) / 2f == start)
		{
			Vector3 joint = ((vertexList[first - 2] - vertexList[first - 1]) / 2f + side) / 2f;
			vertexList[first - 2] = vertexList[first] = start + joint;
			vertexList[first - 1] = vertexList[first + 1] = start - joint;
		}
	}
}
