// Stands in for NGUI's widgets (UIWidget, UILabel, UISprite, UITexture): they keep their state and draw nothing.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	public int depth = 0;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>
	/// Corners in world space, in the order bottom-left, top-left, top-right, bottom-right.
	/// </summary>
	public Vector3[] worldCorners
	{
		get
		{
			int p = (int)pivot;
			float x0 = -(p % 3) * 0.5f * width;
			float y0 = -(1f - (p / 3) * 0.5f) * height;
			float x1 = x0 + width;
			float y1 = y0 + height;
			Transform t = transform;
			return new Vector3[] { t.TransformPoint(new Vector3(x0, y0, 0f)), t.TransformPoint(new Vector3(x0, y1, 0f)),
				t.TransformPoint(new Vector3(x1, y1, 0f)), t.TransformPoint(new Vector3(x1, y0, 0f)) };
		}
	}
}

public class UILabel : UIWidget
{
	public Font trueTypeFont;
	public int fontSize = 16;
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	/// <summary>
	/// Breaks the text at spaces to the label's width, a character being half the font size wide and a line
	/// the font size high (colour tags take no room). Gives false when the lines overflow the height: final then keeps the lines that fit.
	/// </summary>
	public bool Wrap(string text, out string final)
	{
		int perLine = Mathf.Max(1, Mathf.FloorToInt(width * 2f / fontSize));
		List<string> lines = new List<string>();
		foreach (string paragraph in (text ?? "").Split('\n'))
		{
			string line = null;
			foreach (string word in paragraph.Split(' '))
			{
				if (line != null && Regex.Replace(line + " " + word, @"\[[^\]]*\]", "").Length > perLine)
				{
					lines.Add(line);
					line = null;
				}
				line = line == null ? word : line + " " + word;
			}
			lines.Add(line);
		}
		int fit = Mathf.Max(1, height / fontSize);
		final = string.Join("\n", lines.GetRange(0, Mathf.Min(fit, lines.Count)));
		return lines.Count <= fit;
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Material material;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	/// <summary>
	/// Sizes the widget to its texture.
	/// </summary>
	public void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}
