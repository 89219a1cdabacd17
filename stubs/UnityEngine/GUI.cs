// Stand-in for Unity's immediate-mode GUI: keeps styles, draws nothing.
namespace UnityEngine
{
	public class GUIContent
	{
		public static GUIContent none { get { return new GUIContent(""); } }
		public string text = "";
		public Texture image;
		public string tooltip = "";

		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
	}

	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), window = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static bool enabled = true;
		public static int depth;

		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return false; }
	}
}
