using UnityEngine;

/// <summary>
/// Porta un blocco 18x18 delle altezze del mondo (i 16 pixel di un pezzo di terreno piu' un pixel
/// di bordo per lato) alle 65x65 altezze del terreno, con interpolazione bicubica (Catmull-Rom).
/// L'altezza di un pixel e' il suo rosso, 0..1 dell'altezza del terreno (9809.596 m, livello
/// del mare a 1000 m). Sulla terra il Noise aggiunge rilievo, tanto meno dove la mappa Cities ha citta'.
/// Il risultato e' [y, x] come TerrainData.SetHeights; px, py sono il primo pixel del blocco nella
/// finestra di 512 pixel del mondo.
/// </summary>
public static class ResizeBicubic
{
	const float LivelloMare = 1000f / 9809.596f;
	// rilievo del Noise, in parte dell'altezza sul mare
	const float Rilievo = 0.25f;

	public static float[,] Resize(Texture2D block, float[] noise, Texture2D cities, int px, int py)
	{
		Color[] pixels = block.GetPixels();
		int size = block.width;
		float[,] heights = new float[65, 65];

		for (int j = 0; j < 65; j++)
		{
			for (int i = 0; i < 65; i++)
			{
				// il campione i sta a 1 + i/4 pixel dal bordo del blocco; i centri dei pixel a +0.5
				float x = 1f + i / 4f;
				float y = 1f + j / 4f;
				float h = Bicubic(pixels, size, x - 0.5f, y - 0.5f);

				float city = cities.GetPixelBilinear((px + x) / 512f, (py + y) / 512f).r;
				h += (noise[i + j * 65] - 0.5f) * Rilievo * Mathf.Max(0f, h - LivelloMare) * (1f - city);

				heights[j, i] = Mathf.Clamp01(h);
			}
		}
		return heights;
	}

	static float Bicubic(Color[] pixels, int size, float x, float y)
	{
		int x0 = Mathf.FloorToInt(x);
		int y0 = Mathf.FloorToInt(y);
		float result = 0f;

		for (int m = -1; m <= 2; m++)
		{
			int row = Mathf.Clamp(y0 + m, 0, size - 1) * size;
			float line = 0f;
			for (int n = -1; n <= 2; n++)
				line += pixels[row + Mathf.Clamp(x0 + n, 0, size - 1)].r * Weight(n, x - x0);
			result += line * Weight(m, y - y0);
		}
		return result;
	}

	// peso Catmull-Rom del campione k (-1..2) alla distanza frazionaria t dal campione 0
	static float Weight(int k, float t)
	{
		float d = Mathf.Abs(t - k);
		if (d < 1f)
			return 1.5f * d * d * d - 2.5f * d * d + 1f;
		if (d < 2f)
			return -0.5f * d * d * d + 2.5f * d * d - 4f * d + 2f;
		return 0f;
	}
}
