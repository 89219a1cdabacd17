/*
 * Builds the mesh of its MeshFilter out of quads: Clear, AddQuad for each quad, then BuildMesh.
 * A quad spans axisX and axisY from its corner, or around its centre; its four vertices come in
 * the order corner+axisY, corner, corner+axisX+axisY, corner+axisX, and vertices holds them all
 * after BuildMesh.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
public class RQuadsRender : MonoBehaviour
{
	[HideInInspector]
	public Vector3[] vertices = new Vector3[0];

	protected List<Vector3> vertexList = new List<Vector3>();
	private List<Vector2> uvList = new List<Vector2>();
	private List<int> triangleList = new List<int>();

	public void Clear()
	{
		vertexList.Clear();
		uvList.Clear();
		triangleList.Clear();
	}

	public void AddQuad(Vector3 position, Vector3 axisX, Vector3 axisY, bool fromCorner, Vector2 uvStart, Vector2 uvEnd)
	{
		Vector3 corner = fromCorner ? position : position - (axisX + axisY) / 2f;
		int first = vertexList.Count;

		vertexList.Add(corner + axisY);
		vertexList.Add(corner);
		vertexList.Add(corner + axisX + axisY);
		vertexList.Add(corner + axisX);

		uvList.Add(new Vector2(uvStart.x, uvEnd.y));
		uvList.Add(uvStart);
		uvList.Add(uvEnd);
		uvList.Add(new Vector2(uvEnd.x, uvStart.y));

		triangleList.AddRange(new int[] { first, first + 2, first + 1, first + 1, first + 2, first + 3 });
	}

	public void BuildMesh()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();
		vertices = vertexList.ToArray();
		mesh.vertices = vertices;
		mesh.uv = uvList.ToArray();
		mesh.triangles = triangleList.ToArray();
		mesh.RecalculateNormals();
	}

	/// <summary>
	/// Hands the vertices, moved since BuildMesh, on to the mesh.
	/// </summary>
	public void UpdateVertex()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
	}
}
