// Stand-in for Unity's immediate-mode GUI: keeps styles, draws nothing.
namespace UnityEngine
{
	public class GUIContent
	{
		public static GUIContent none { get { return new GUIContent(""); } }
		public string text = "";

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();

		/// <summary>
		/// Draws nothing, where Unity draws a box in the skin's box style.
		/// </summary>
		public static void Box(Rect position, GUIContent content) { }
	}
}
