// Stand-in for Unity's Terrain, TerrainData and SplatPrototype: heights and alphamaps kept, nothing drawn.
using System;

namespace UnityEngine
{
	public sealed class SplatPrototype
	{
		public Texture2D texture;
		public Vector2 tileSize = new Vector2(15f, 15f);
		public Vector2 tileOffset = Vector2.zero;
	}

	public sealed class TerrainData : Object
	{
		float[,] heights = new float[33, 33];
		float[,,] alphamaps = new float[512, 512, 1];
		Vector3 m_Size = new Vector3(2000f, 600f, 2000f);
		SplatPrototype[] m_Splats = new SplatPrototype[0];
		// copied in and out, as Unity keeps its own prototypes
		public SplatPrototype[] splatPrototypes { get { return Copy(m_Splats); } set { m_Splats = Copy(value ?? new SplatPrototype[0]); } }

		static SplatPrototype[] Copy(SplatPrototype[] splats)
		{
			return Array.ConvertAll(splats, s => s == null ? null : new SplatPrototype { texture = s.texture, tileSize = s.tileSize, tileOffset = s.tileOffset });
		}

		public int heightmapResolution { get { return heights.GetLength(0); } set { heights = new float[value, value]; } }
		public int heightmapWidth { get { return heights.GetLength(1); } }
		public int heightmapHeight { get { return heights.GetLength(0); } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }
		public int alphamapResolution { get { return alphamaps.GetLength(0); } set { alphamaps = new float[value, value, alphamapLayers]; } }
		public int alphamapWidth { get { return alphamaps.GetLength(1); } }
		public int alphamapHeight { get { return alphamaps.GetLength(0); } }
		public int alphamapLayers { get { return alphamaps.GetLength(2); } }

		public float[,] GetHeights(int xBase, int yBase, int width, int height)
		{
			float[,] r = new float[height, width];
			for (int y = 0; y < height; y++)
				for (int x = 0; x < width; x++) r[y, x] = heights[yBase + y, xBase + x];
			return r;
		}

		public void SetHeights(int xBase, int yBase, float[,] heights)
		{
			int h = heights.GetLength(0), w = heights.GetLength(1);
			// A held terrain asset would already have the resolution; a placeholder grows to fit.
			if (yBase + h > heightmapHeight || xBase + w > heightmapWidth)
			{
				float[,] grown = new float[Math.Max(yBase + h, heightmapHeight), Math.Max(xBase + w, heightmapWidth)];
				for (int y = 0; y < heightmapHeight; y++)
					for (int x = 0; x < heightmapWidth; x++) grown[y, x] = this.heights[y, x];
				this.heights = grown;
			}
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++) this.heights[yBase + y, xBase + x] = Mathf.Clamp01(heights[y, x]);
		}

		public float GetInterpolatedHeight(float x, float y)
		{
			float fx = Mathf.Clamp01(x) * (heightmapWidth - 1), fy = Mathf.Clamp01(y) * (heightmapHeight - 1);
			int x0 = Mathf.Min((int)fx, heightmapWidth - 2), y0 = Mathf.Min((int)fy, heightmapHeight - 2);
			float tx = fx - x0, ty = fy - y0;
			float a = Mathf.Lerp(heights[y0, x0], heights[y0, x0 + 1], tx), b = Mathf.Lerp(heights[y0 + 1, x0], heights[y0 + 1, x0 + 1], tx);
			return Mathf.Lerp(a, b, ty) * m_Size.y;
		}

		public void SetAlphamaps(int x, int y, float[,,] map)
		{
			int h = map.GetLength(0), w = map.GetLength(1), layers = map.GetLength(2);
			// A change in layer count reallocates the maps and drops earlier weights, whereas
			// Unity takes the layer count from the terrain's splat prototypes.
			if (layers != alphamapLayers) alphamaps = new float[alphamapHeight, alphamapWidth, layers];
			for (int j = 0; j < h && y + j < alphamapHeight; j++)
				for (int i = 0; i < w && x + i < alphamapWidth; i++)
					for (int l = 0; l < layers; l++) alphamaps[y + j, x + i, l] = map[j, i, l];
		}

		internal override Object CloneAsset()
		{
			TerrainData copy = (TerrainData)base.CloneAsset();
			copy.heights = (float[,])heights.Clone();
			copy.alphamaps = (float[,,])alphamaps.Clone();
			return copy;
		}
	}

	public sealed class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public float basemapDistance = 1000f;
		public float treeDistance = 5000f;
		public float treeBillboardDistance = 50f;
		public int treeMaximumFullLODCount = 50;

		public static GameObject CreateTerrainGameObject(TerrainData assignTerrain)
		{
			GameObject go = new GameObject("Terrain", typeof(Terrain), typeof(TerrainCollider));
			go.GetComponent<Terrain>().terrainData = assignTerrain;
			return go;
		}

		public float SampleHeight(Vector3 worldPosition)
		{
			if (terrainData == null) return 0f;
			Vector3 local = worldPosition - transform.position, s = terrainData.size;
			return terrainData.GetInterpolatedHeight(local.x / s.x, local.z / s.z);
		}

		/// <summary>
		/// Does nothing here, while Unity links the terrains so that their shared edges match.
		/// </summary>
		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom) { }
	}
}
