// Stand-in for Unity's Resources: files under Resources/ beside the program, registered assets, blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes = new byte[0];

		public TextAsset() { }
		internal TextAsset(string name, byte[] bytes) { this.name = name; m_Bytes = bytes; }

		public byte[] bytes { get { return m_Bytes; } }

		public string text { get { return Utf8(m_Bytes); } }

		// UTF-8 text, without its byte order mark
		internal static string Utf8(byte[] b)
		{
			int bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
			return Encoding.UTF8.GetString(b, bom, b.Length - bom);
		}

		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Operations here are always complete, while Unity's isDone stays false until the
		/// asynchronous work has finished.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public sealed class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		public Object asset { get { return m_Asset; } }
	}

	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg" };
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string> files;

		// What the asset database would know of the assets the game loads untyped and the project does not hold: their kind by folder.
		static readonly Dictionary<string, Type> missingKinds = new Dictionary<string, Type>
		{
			{ "Textures/", typeof(Texture2D) }, { "Menu/More/", typeof(Texture2D) }, { "Audio/", typeof(AudioClip) }, { "world/", typeof(TextAsset) }, { "Data/", typeof(TextAsset) }
		};

		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go) go.transform.root.gameObject.asset = true;
			registered[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (registered.TryGetValue(path, out Object reg) && reg)
			{
				Object match = Match(reg, type);
				if (match != null) return match;
			}
			string key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out Object cached) && cached) return cached;
			Object asset = FromFile(path, type);
			if (asset == null && type == typeof(Object))
				foreach (KeyValuePair<string, Type> kind in missingKinds)
					if (path.StartsWith(kind.Key, StringComparison.OrdinalIgnoreCase)) { type = kind.Value; break; }
			if (asset == null && type == typeof(TextAsset)) return null;
			// An untyped or non-text path with no asset behind it gets a blank placeholder, cached
			// under the path and type, where Unity's Resources.Load returns null.
			return cache[key] = asset ?? Placeholder(path, type);
		}

		/// <summary>
		/// Loads at once and returns an operation that is already finished, unlike Unity, which
		/// loads in the background.
		/// </summary>
		public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { m_Asset = Load(path, type) }; }
		/// <summary>
		/// Unloads nothing here, whereas Unity frees assets no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static Object Match(Object asset, Type type)
		{
			if (type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		static Object FromFile(string path, Type type)
		{
			if (files == null)
			{
				files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string root = Path.Combine(AppContext.BaseDirectory, "Resources");
				if (Directory.Exists(root))
					foreach (string f in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
					{
						string ext = Path.GetExtension(f).ToLowerInvariant();
						if (Array.IndexOf(textExtensions, ext) < 0 && Array.IndexOf(imageExtensions, ext) < 0) continue;
						string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
						files.TryAdd(rel.Substring(0, rel.Length - ext.Length), f);
					}
			}
			if (!files.TryGetValue(path.Replace('\\', '/').Trim('/'), out string file)) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			bool image = Array.IndexOf(imageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
			if (image && type.IsAssignableFrom(typeof(Texture2D)))
			{
				Texture2D tex = new Texture2D(2, 2);
				tex.LoadImage(File.ReadAllBytes(file));
				tex.name = name;
				return tex;
			}
			if (!image && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(name, File.ReadAllBytes(file));
			return null;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name);
				go.asset = true;
				if (type == typeof(Object) || type == typeof(GameObject)) return go;
				return type == typeof(Transform) ? go.transform : go.AddComponent(type);
			}
			Object blank = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(2, 2) : (Object)Activator.CreateInstance(type, true);
			blank.name = name;
			return blank;
		}

		internal static void Reset()
		{
			registered.Clear();
			cache.Clear();
		}
	}
}
