// Stand-in for Unity's cameras, renderers, materials, meshes, lights and render settings: state kept, nothing drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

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
			get { return pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; }
		}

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

		// nothing is drawn: a camera rendering into a texture clears its viewport to its background colour
		public void Render() { if (targetTexture != null && (clearFlags == CameraClearFlags.SolidColor || clearFlags == CameraClearFlags.Skybox)) targetTexture.Fill(pixelRect, backgroundColor); }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		public static int globalMaximumLOD = int.MaxValue;

		internal Shader() { }

		/// <summary>
		/// Any name gives a shader, created and cached on first request, whereas Unity's
		/// Shader.Find returns null for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name)
		{
			if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;

		internal Material() : this(Shader.Find("Diffuse")) { }
		public Material(Shader shader) { this.shader = shader; name = ""; }
		public Material(Material source) { shader = source.shader; CopyPropertiesFromMaterial(source); name = source.name; }

		public Color color { set { SetColor("_Color", value); } }
		public Texture mainTexture { set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string key, T fallback) { return props.TryGetValue(key, out object v) && v is T t ? t : fallback; }

		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public void SetVector(string propertyName, Vector4 vector) { props[propertyName] = vector; }
		public Vector4 GetVector(string propertyName) { return props.TryGetValue(propertyName, out object v) && v is Vector4 w ? w : (v is Color c ? (Vector4)c : Vector4.zero); }
		public void SetMatrix(string propertyName, Matrix4x4 matrix) { props[propertyName] = matrix; }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props["offset:" + propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return Get("offset:" + propertyName, Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props["scale:" + propertyName] = scale; }
		public void CopyPropertiesFromMaterial(Material mat) { props = new Dictionary<string, object>(mat.props); }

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

		internal override bool isEnabled { get { return m_Enabled; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; instanced = false; }
		}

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
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		List<int[]> subMeshes = new List<int[]> { new int[0] };
		Bounds m_Bounds;

		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
		/// <summary>
		/// UVs are discarded here, while Unity stores them on the mesh.
		/// </summary>
		public Vector2[] uv { set { } }
		public int[] triangles { get { return subMeshes.SelectMany(t => t).ToArray(); } set { subMeshes = new List<int[]> { (int[])value.Clone() }; } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices) b.Encapsulate(v);
			m_Bounds = b;
		}

		/// <summary>
		/// Does nothing here, whereas Unity computes vertex normals from the triangles.
		/// </summary>
		public void RecalculateNormals() { }

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			subMeshes = new List<int[]> { new int[0] };
			m_Bounds = new Bounds();
		}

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
	}

	public class Projector : Behaviour
	{
		public float aspectRatio = 1f;
	}

	public class Font : Object
	{
		public Font() { }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIElement : Behaviour
	{
	}

	public class GUIText : GUIElement
	{
	}

	public class GUITexture : GUIElement
	{
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity;
		public static Color ambientLight;

		static RenderSettings() { Reset(); }

		internal static void Reset()
		{
			fog = false;
			fogDensity = 0.01f;
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		}
	}

	public static class QualitySettings
	{
		static int level = 2;
		/// <summary>
		/// The level names are fixed here, while Unity takes them from the project's quality
		/// settings.
		/// </summary>
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static float shadowDistance = 15f;

		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		/// <summary>
		/// The applyExpensiveChanges argument is ignored here; in Unity it decides whether costly
		/// changes such as anti-aliasing are applied at once.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }

		internal static void Reset()
		{
			level = 2;
			shadowDistance = 15f;
		}
	}
}
