// Stand-in for Unity's Texture, Texture2D (pixels kept, PNG/JPG through StbImageSharp) and RenderTexture.
using System;
using System.IO;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

	public class Texture : Object
	{
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		internal int m_Width, m_Height;

		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		TextureFormat m_Format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

		/// <summary>
		/// The linear flag is ignored here, while Unity uses it to choose linear rather than sRGB
		/// sampling.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) : this(width, height, format, mipmap) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			m_Format = format;
			pixels = new Color[width * height];
		}

		public TextureFormat format { get { return m_Format; } }

		Color Stored(Color c)
		{
			for (int i = 0; i < 4; i++) c[i] = Mathf.Round(Mathf.Clamp01(c[i]) * 255f) / 255f;
			if (m_Format == TextureFormat.RGB24 || m_Format == TextureFormat.RGB565 || m_Format == TextureFormat.DXT1) c.a = 1f;
			if (m_Format == TextureFormat.Alpha8) { c.r = c.g = c.b = 1f; }
			return c;
		}

		int Wrap(int v, int size) { return wrapMode == TextureWrapMode.Clamp ? Mathf.Clamp(v, 0, size - 1) : ((v % size) + size) % size; }

		public Color GetPixel(int x, int y) { return pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)]; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) pixels[y * m_Width + x] = Stored(color);
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * m_Width - 0.5f, y = v * m_Height - 0.5f;
			int x0 = Mathf.FloorToInt(x), y0 = Mathf.FloorToInt(y);
			float fx = x - x0, fy = y - y0;
			Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(a, b, fy);
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		/// <summary>
		/// The mip level is ignored here, so the full-size pixels come back, whereas Unity returns
		/// the smaller array of that level.
		/// </summary>
		public Color[] GetPixels(int miplevel) { return GetPixels(); }

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++)
				Array.Copy(pixels, (y + j) * m_Width + x, block, j * blockWidth, blockWidth);
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors.Length < pixels.Length) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than array passed in");
			for (int i = 0; i < pixels.Length; i++) pixels[i] = Stored(colors[i]);
		}

		/// <summary>
		/// The mip level is ignored, and the colours always fill the full-size image.
		/// </summary>
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than array passed in");
			for (int j = 0; j < blockHeight; j++)
				for (int i = 0; i < blockWidth; i++)
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
		}

		public Color32[] GetPixels32()
		{
			Color32[] c = new Color32[pixels.Length];
			for (int i = 0; i < c.Length; i++) c[i] = pixels[i];
			return c;
		}

		public void SetPixels32(Color32[] colors)
		{
			for (int i = 0; i < pixels.Length && i < colors.Length; i++) pixels[i] = Stored(colors[i]);
		}

		/// <summary>
		/// Does nothing, since pixels are stored as they are set; Unity uploads changed pixels to
		/// the GPU here.
		/// </summary>
		public void Apply() { }

		// copies from the active render texture; the screen itself holds nothing
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture rt = RenderTexture.active;
			if (rt == null) return;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, rt.GetPixel((int)source.x + x, (int)source.y + y));
		}

		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult img;
			try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
			catch (Exception) { return false; }
			m_Width = img.Width;
			m_Height = img.Height;
			bool jpg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
			if (m_Format != TextureFormat.RGB24 && m_Format != TextureFormat.ARGB32) m_Format = jpg ? TextureFormat.RGB24 : TextureFormat.ARGB32;
			pixels = new Color[m_Width * m_Height];
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					int s = ((m_Height - 1 - y) * m_Width + x) * 4;
					pixels[y * m_Width + x] = Stored(new Color32(img.Data[s], img.Data[s + 1], img.Data[s + 2], img.Data[s + 3]));
				}
			return true;
		}

		public byte[] EncodeToPNG()
		{
			byte[] data = new byte[m_Width * m_Height * 4];
			for (int y = 0; y < m_Height; y++)
				for (int x = 0; x < m_Width; x++)
				{
					Color32 c = pixels[(m_Height - 1 - y) * m_Width + x];
					int d = (y * m_Width + x) * 4;
					data[d] = c.r; data[d + 1] = c.g; data[d + 2] = c.b; data[d + 3] = c.a;
				}
			using (MemoryStream ms = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
				return ms.ToArray();
			}
		}

		internal override Object CloneAsset()
		{
			Texture2D copy = (Texture2D)base.CloneAsset();
			copy.pixels = (Color[])pixels.Clone();
			return copy;
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public int depth;
		public RenderTextureFormat format;
		Color[] pixels;

		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			m_Width = width; m_Height = height; this.depth = depth; this.format = format;
		}

		/// <summary>
		/// Every call makes a new texture, where Unity reuses a pool of temporary render textures.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }

		/// <summary>
		/// Frees nothing here, while Unity releases the texture's GPU memory.
		/// </summary>
		public void Release() { }

		internal Color GetPixel(int x, int y) { return pixels != null && x >= 0 && y >= 0 && x < m_Width && y < m_Height ? pixels[y * m_Width + x] : Color.clear; }

		internal void Fill(Rect area, Color color)
		{
			pixels ??= new Color[m_Width * m_Height];
			for (int y = Mathf.Max(0, (int)area.y); y < Mathf.Min(m_Height, (int)area.yMax); y++)
				for (int x = Mathf.Max(0, (int)area.x); x < Mathf.Min(m_Width, (int)area.xMax); x++) pixels[y * m_Width + x] = color;
		}
	}
}
