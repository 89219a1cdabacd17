// Stands in for NGUI's tools: NGUITools, Localization, ByteReader and RealTime.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUITools
{
	/// <summary>
	/// Volume of the interface sounds, 0..1.
	/// </summary>
	public static float soundVolume = 1f;

	/// <summary>
	/// Instantiates the prefab under the parent, on the parent's layer, at its origin.
	/// </summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	/// <summary>
	/// Destroys the object; a game object leaves its parent at once, so that layouts no longer count it.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>
	/// The camera that draws the layer, the interface cameras first.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (UICamera uc in UICamera.list)
		{
			Camera cam = uc.GetComponent<Camera>();
			if (cam != null && (cam.cullingMask & (1 << layer)) != 0) return cam;
		}
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		return null;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}
}

/// <summary>
/// The texts of the interface in the chosen language, read from the language's text asset under Resources.
/// </summary>
public static class Localization
{
	static string mLanguage = "English";
	static Dictionary<string, string> mDictionary;

	public static string language { get { return mLanguage; } }

	/// <summary>
	/// The text of the key, or the key itself when the language has none.
	/// </summary>
	public static string Get(string key)
	{
		if (mDictionary == null)
		{
			TextAsset asset = Resources.Load(mLanguage, typeof(TextAsset)) as TextAsset;
			mDictionary = asset != null ? new ByteReader(asset).ReadDictionary() : new Dictionary<string, string>();
		}
		string val;
		return key != null && mDictionary.TryGetValue(key, out val) ? val : key;
	}
}

public class ByteReader
{
	string[] mLines;

	public ByteReader(TextAsset asset)
	{
		mLines = asset.text.Split('\n');
	}

	/// <summary>
	/// Reads `key = value` lines; blank lines, lines without '=' and `//` comments are skipped, "\n" in a value is a new line.
	/// </summary>
	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in mLines)
		{
			string line = raw.Trim();
			int eq = line.IndexOf('=');
			if (line.Length == 0 || line.StartsWith("//") || eq < 0) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}

/// <summary>
/// Time that runs on when the game's time scale is 0.
/// </summary>
public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }

	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
