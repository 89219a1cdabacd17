/*
 * Renders one frame of this camera at half screen size into a shared RenderTexture, copies it into
 * captured and blurs that copy in place on the CPU. The camera is enabled only for the capture,
 * and Awake must run before anything reads the static textures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlurCamera : MonoBehaviour {

	public static RenderTexture renderTexture;

	public static BlurCamera instance;

	public static Texture2D captured;
	int width, heigt;



	void Awake()
	{
		// Integer division keeps the size even. For example, a width of 1366 gives 341 * 2 = 682.
		width = Screen.width / 4 * 2;
		heigt = Screen.height / 4 * 2;

		renderTexture = new RenderTexture(width, heigt, 24);
		renderTexture.filterMode = FilterMode.Bilinear;


		captured = new Texture2D(width, heigt, TextureFormat.RGB24, false);
		captured.filterMode = FilterMode.Bilinear;


		camera.targetTexture = renderTexture;

		instance = this;
	}

	public void startCapture()
	{
		camera.enabled = true;
		StartCoroutine(blurEffect());
	}



	IEnumerator blurEffect()
	{

		float start = Time.realtimeSinceStartup;
		Debug.Log("Start grabing for bluer");
		
		camera.Render();
		RenderTexture.active = renderTexture;
		captured.ReadPixels(new Rect(0f,0f, width, heigt), 0, 0);
		captured.Apply();
		RenderTexture.active = null;


		Color32[] colors = captured.GetPixels32();
		int pos = 0;

		

		for (int times =0; times < 1; times ++)
		{
			pos = 0;
		for (int y = 1; y < heigt - 1; y++)
		{
			// pos is the first index of row y. Border rows and columns are skipped, because their
			// neighbours would fall outside the array.
			pos += width;
			for (int x = pos + 1; x < pos + width - 1; x++)
			{
				// The centre pixel counts twice and its four neighbours once each, divided by 6.
				// The left and upper neighbours already hold blurred values, because the array is
				// updated in place.
				int r = colors[x].r * 2 + colors[x + 1].r+ colors[x - 1].r + colors[x + width].r + colors[x - width].r;
				int g = colors[x].g * 2 + colors[x + 1].g+ colors[x - 1].g + colors[x + width].g + colors[x - width].g;
				int b = colors[x].b * 2 + colors[x + 1].b+ colors[x - 1].b + colors[x + width].b + colors[x - width].b;
				colors[x] = new Color32((byte)(r / 6),
				                        (byte)(g / 6),
				                        (byte)(b / 6), 1);


			}
		}
		
		


		captured.SetPixels32(colors);
		captured.Apply();


		Debug.Log("Time:" + (Time.realtimeSinceStartup - start));
		yield return null;
		}

		camera.enabled = false;
	}




}
