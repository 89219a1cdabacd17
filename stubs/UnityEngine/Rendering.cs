// Stand-in for Unity's cameras, renderers, materials, meshes, lights and render settings: state kept, nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public RenderTexture targetTexture;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public bool hdr;
		public bool useOcclusionCulling = true;
		public int eventMask = -1;
		public float[] layerCullDistances = new float[32];
		float? m_Aspect;

		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
		}

		public static Camera current { get { return null; } }
		public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public static int allCamerasCount { get { return allCameras.Length; } }

		float TargetWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		float TargetHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

		public Rect pixelRect
		{
			get { return new Rect(rect.x * TargetWidth, rect.y * TargetHeight, rect.width * TargetWidth, rect.height * TargetHeight); }
			set { rect = new Rect(value.x / TargetWidth, value.y / TargetHeight, value.width / TargetWidth, value.height / TargetHeight); }
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		public float aspect
		{
			get { return m_Aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f); }
			set { m_Aspect = value; }
		}

		public void ResetAspect() { m_Aspect = null; }

		public Matrix4x4 projectionMatrix
		{
			get { return orthographic ? Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane) : Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane); }
		}

		public Matrix4x4 worldToCameraMatrix { get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; } }
		public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

		// Half the size of the view at one unit of depth (perspective) or in all (orthographic).
		Vector2 HalfExtent(float depth)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
			return new Vector2(h * aspect, h);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfExtent(orthographic ? 1f : local.z);
			return new Vector3(0.5f + local.x / half.x * 0.5f, 0.5f + local.y / half.y * 0.5f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfExtent(position.z);
			Vector3 local = new Vector3((position.x * 2f - 1f) * half.x, (position.y * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}

		// nothing is drawn: a camera rendering into a texture clears its viewport to its background colour
		public void Render() { if (targetTexture != null && (clearFlags == CameraClearFlags.SolidColor || clearFlags == CameraClearFlags.Skybox)) targetTexture.Fill(pixelRect, backgroundColor); }
		public void RenderWithShader(Shader shader, string replacementTag) { }
		public void CopyFrom(Camera other) { if (other != null) foreach (var f in typeof(Camera).GetFields()) f.SetValue(this, f.GetValue(other)); }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static int globalMaximumLOD = int.MaxValue;
		public int maximumLOD = int.MaxValue;

		internal Shader() { }

		public bool isSupported { get { return true; } }

		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}

		public static int PropertyToID(string name) { return name.GetHashCode(); }
		public static void SetGlobalFloat(string propertyName, float value) { }
		public static void SetGlobalColor(string propertyName, Color color) { }
		public static void SetGlobalTexture(string propertyName, Texture tex) { }
		public static void SetGlobalVector(string propertyName, Vector4 vec) { }
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public string[] shaderKeywords = new string[0];

		internal Material() : this(Shader.Find("Diffuse")) { }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) { shader = source.shader; CopyPropertiesFromMaterial(source); name = source.name; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }

		public bool HasProperty(string propertyName) { return props.Keys.Any(k => k == propertyName || k.EndsWith(":" + propertyName)); }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetInt(string propertyName, int value) { props[propertyName] = (float)value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Color GetColor(string propertyName) { return props.TryGetValue(propertyName, out object v) && v is Color c ? c : (v is Vector4 w ? (Color)w : Color.white); }
		public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return props.TryGetValue(propertyName, out object v) && v is Vector4 w ? w : (v is Color c ? (Vector4)c : Vector4.zero); }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { props[propertyName] = matrix; }
		public Matrix4x4 GetMatrix(string propertyName) { return Get(propertyName, Matrix4x4.identity); }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props["offset:" + propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get("offset:" + propertyName, Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props["scale:" + propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return Get("scale:" + propertyName, Vector2.one); }
		public void CopyPropertiesFromMaterial(Material mat) { props = new Dictionary<string, object>(mat.props); }
		public void EnableKeyword(string keyword) { if (!shaderKeywords.Contains(keyword)) shaderKeywords = shaderKeywords.Concat(new[] { keyword }).ToArray(); }
		public void DisableKeyword(string keyword) { shaderKeywords = shaderKeywords.Where(k => k != keyword).ToArray(); }

		internal override Object CloneAsset()
		{
			Material copy = (Material)base.CloneAsset();
			copy.props = new Dictionary<string, object>(props);
			return copy;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		Material[] m_Materials = new Material[0];
		[NonSerialized] bool instanced;
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int lightmapIndex = -1;
		public int sortingOrder;
		public string sortingLayerName = "Default";

		internal override bool isEnabled { get { return m_Enabled; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; instanced = false; }
		}

		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value ?? new Material[0]; instanced = false; } }

		public Material material
		{
			get { return materials.Length > 0 ? m_Materials[0] : null; }
			set { sharedMaterial = value; instanced = true; }
		}

		public Material[] materials
		{
			get
			{
				if (!instanced)
				{
					if (m_Materials.Length == 0) m_Materials = new[] { new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" } };
					m_Materials = m_Materials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
					instanced = true;
				}
				return (Material[])m_Materials.Clone();
			}
			set { m_Materials = value ?? new Material[0]; instanced = true; }
		}

		public virtual Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
				Bounds b = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(local.min));
				b.Encapsulate(transform.TransformPoint(local.max));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public bool updateWhenOffscreen;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f;
		public float endWidth = 1f;
		public bool autodestruct;
	}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public bool useWorldSpace = true;
		internal float startWidth = 1f, endWidth = 1f;
		internal Color startColor = Color.white, endColor = Color.white;

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		Vector4[] m_Tangents = new Vector4[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };
		Bounds m_Bounds;

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
		public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = (Vector3[])value.Clone(); } }
		public Vector4[] tangents { get { return (Vector4[])m_Tangents.Clone(); } set { m_Tangents = (Vector4[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = (Vector2[])value.Clone(); } }
		public Vector2[] uv2 { get { return (Vector2[])m_UV2.Clone(); } set { m_UV2 = (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])m_Colors.Clone(); } set { m_Colors = (Color[])value.Clone(); } }
		public Color32[] colors32 { get { return m_Colors.Select(c => (Color32)c).ToArray(); } set { m_Colors = value.Select(c => (Color)c).ToArray(); } }
		public int[] triangles { get { return subMeshes.SelectMany(t => t).ToArray(); } set { subMeshes = new List<int[]> { (int[])value.Clone() }; } }
		public int vertexCount { get { return m_Vertices.Length; } }
		public int subMeshCount { get { return subMeshes.Count; } set { while (subMeshes.Count < value) subMeshes.Add(new int[0]); if (value < subMeshes.Count) subMeshes.RemoveRange(value, subMeshes.Count - value); } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public int[] GetTriangles(int submesh) { return (int[])subMeshes[submesh].Clone(); }
		public int[] GetIndices(int submesh) { return GetTriangles(submesh); }
		public void SetTriangles(int[] triangles, int submesh) { subMeshCount = Math.Max(subMeshCount, submesh + 1); subMeshes[submesh] = (int[])triangles.Clone(); }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			m_Bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			int[] t = triangles;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 f = Vector3.Cross(m_Vertices[t[i + 1]] - m_Vertices[t[i]], m_Vertices[t[i + 2]] - m_Vertices[t[i]]);
				n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
			}
			m_Normals = n.Select(v => v.normalized).ToArray();
		}

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_UV = new Vector2[0]; m_UV2 = new Vector2[0];
			m_Colors = new Color[0]; m_Tangents = new Vector4[0];
			subMeshes = new List<int[]> { new int[0] };
			m_Bounds = new Bounds();
		}

		public void MarkDynamic() { }
		public void Optimize() { }

		internal override Object CloneAsset()
		{
			Mesh copy = (Mesh)base.CloneAsset();
			copy.subMeshes = subMeshes.Select(t => (int[])t.Clone()).ToList();
			return copy;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] bool instanced;

		public Mesh mesh
		{
			get
			{
				if (!instanced)
				{
					sharedMesh = sharedMesh == null ? new Mesh() : (Mesh)Object.Instantiate(sharedMesh);
					instanced = true;
				}
				return sharedMesh;
			}
			set { sharedMesh = value; instanced = true; }
		}
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
		public LightShadows shadows;
		public float shadowStrength = 1f;
		public float shadowBias = 0.05f;
		public int cullingMask = -1;
		public LightRenderMode renderMode;
		public Texture cookie;
	}

	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f;
		public float farClipPlane = 100f;
		public float fieldOfView = 60f;
		public float aspectRatio = 1f;
		public bool orthographic;
		public float orthographicSize = 10f;
		public int ignoreLayers;
		public Material material;
	}

	public class Font : Object
	{
		public Material material;
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public float tabSize = 4f;
		public float offsetZ;
		public bool richText = true;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) { return false; }
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Font font;
		public Material material;
		public int fontSize;
		public FontStyle fontStyle;
		public Vector2 pixelOffset;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static FogMode fogMode;
		public static float fogStartDistance;
		public static float fogEndDistance;
		public static Color ambientLight;
		public static Material skybox;
		public static float haloStrength;
		public static float flareStrength;

		static RenderSettings() { Reset(); }

		internal static void Reset()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogDensity = 0.01f;
			fogMode = FogMode.ExponentialSquared;
			fogStartDistance = 0f;
			fogEndDistance = 300f;
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			skybox = null;
			haloStrength = 0.5f;
			flareStrength = 1f;
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static float shadowDistance = 15f;
		public static int pixelLightCount = 1;
		public static int shadowCascades = 1;
		public static int vSyncCount;
		public static int antiAliasing;
		public static int masterTextureLimit;
		public static float lodBias = 1f;
		public static int maximumLODLevel;
		public static bool softVegetation;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }
		public static void IncreaseLevel() { SetQualityLevel(level + 1); }
		public static void DecreaseLevel() { SetQualityLevel(level - 1); }

		internal static void Reset()
		{
			level = 2;
			shadowDistance = 15f;
			pixelLightCount = 1;
		}
	}
}
