/*
 * Captures a low-resolution frame from a camera and blurs it over several frames into the
 * UITexture on the same object, then notifies a target object. Enabling the component starts the
 * coroutine. Subclasses override InitCamera and UnsetCamera to pick and prepare the camera around
 * the single render. When dynamic blur is disabled, enabling only sends the end message and the
 * texture keeps whatever it already had.
 */
using UnityEngine;
using System.Collections;

public class ScreenBlurBase : MonoBehaviour
{
	private UITexture uiTexture;
	
	public Camera sourceCamera;
	
	
	public GameObject AtEndTargetObject;
	public string AtEndTargetMessage;
	/// <summary>
	/// When true, no capture happens and OnEnable goes straight to DoAtEnd.
	/// </summary>
	public bool disableDinamicBlur = false;	

	
	void Awake()
	{
		uiTexture = GetComponent<UITexture>();
		
		if(!disableDinamicBlur)
		{
			// A 1x1 fully transparent placeholder, so the widget draws nothing until the first
			// capture.
			Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			tex.SetPixel(0, 0, new Color(0, 0, 0, 0));
			tex.Apply();
			
			uiTexture.mainTexture = tex;
		}
	}
		
	void OnEnable()
	{
		if(disableDinamicBlur)
		{
			DoAtEnd();
			return;
		}
		

		// Cleared before the coroutine so the previous blur is not shown while the new one is
		// prepared.
		uiTexture.mainTexture = null;

		StartCoroutine(blurEffect());
	}
	
	public Texture GetBlurredTexture()
	{
		// Before the passes finish, this returns the partly blurred texture.
		return uiTexture.mainTexture;
	}
	
	protected virtual void InitCamera()
	{
	}
	
	protected virtual void UnsetCamera()
	{
	}
	
	protected virtual void DoAtEnd()
	{
		// Sent only when both a target and a message name are set; a missing receiver method is
		// ignored.
		if(AtEndTargetObject!=null  && !string.IsNullOrEmpty(AtEndTargetMessage))
			AtEndTargetObject.SendMessage(AtEndTargetMessage, SendMessageOptions.DontRequireReceiver);
	}
	
	private Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) 
	{
		Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
        Color[] rpixels = result.GetPixels(0);
        float incX = 1.0f / ((float)targetWidth);
        float incY = 1.0f / ((float)targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * Mathf.Floor(px / targetWidth));
		result.SetPixels(rpixels, 0);
        result.Apply();
        return result;
    }
	
	IEnumerator blurEffect()
	{
		// One eighth of the screen: 1920x1080 gives 240x135, which keeps the per-pixel loop cheap
		// and already softens the image.
		int width = Screen.width/8;
		int heigt = Screen.height/8;
				
		// Waits until rendering of the current frame is done before rendering the camera again.
		yield return new WaitForEndOfFrame();
		
		RenderTexture rd = RenderTexture.GetTemporary(width, heigt, 24);
		InitCamera();
		// InitCamera runs first so a subclass can choose sourceCamera before it is targeted.
		sourceCamera.targetTexture = rd;
		sourceCamera.Render();
		// ReadPixels reads from the active render texture, so it must be set before the read and
		// reset afterwards.
		RenderTexture.active = rd;
        Texture2D captured = new Texture2D(width, heigt, TextureFormat.RGB24, false);
		captured.filterMode = FilterMode.Bilinear;
		captured.ReadPixels(new Rect(0, 0, width, heigt), 0, 0);
		captured.Apply();
		
		// Returns the camera to screen output and the temporary texture to the pool before
		// UnsetCamera undoes the subclass changes.
		sourceCamera.targetTexture = null;
		RenderTexture.ReleaseTemporary(rd);
		RenderTexture.active = null;
		rd = null;
		UnsetCamera();
		
		uiTexture.mainTexture = captured;
		
		Color32[] colors = captured.GetPixels32();
		
		int pos = 0;
		int times = 0;
		// Five passes, one per frame, so the image grows softer over five frames.
		while(times<5)
		{
			pos=0;
			// The first and last row and column are skipped so every pixel has four neighbours
			// inside the buffer; the edges stay unblurred.
			for (int y=1; y<heigt - 1; y++)
			{
				pos += width;
				for (int x=pos+1; x<pos + width - 1; x++)
				{
					// The centre counts twice plus four neighbours, divided by 6: the sum is at
					// most 6*255, so the byte cast cannot wrap. Updates happen in place, so left
					// and upper neighbours are already blurred within the same pass.
					int r = (colors[x].r<<1) + colors[x+1].r + colors[x-1].r + colors[x+width].r + colors[x-width].r;
					int g = (colors[x].g<<1) + colors[x+1].g + colors[x-1].g + colors[x+width].g + colors[x-width].g;
					int b = (colors[x].b<<1) + colors[x+1].b + colors[x-1].b + colors[x+width].b + colors[x-width].b;
					colors[x] = new Color32((byte)(r/6), (byte)(g/6), (byte)(b/6), 1);
				}
			}
			captured.SetPixels32(colors);
			captured.Apply();
			yield return null;
			++times;
		}
		// Notifies the target only after the last pass, once the blurred image is final.
		DoAtEnd();
	}
	
	IEnumerator _blurEffect ()
	{
		yield return new WaitForEndOfFrame();
		
		int width = Screen.width/16;
		int heigt = Screen.height/16;		
		
		Texture2D screencapture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		screencapture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screencapture.Apply();
		
		yield return null;
		
		DoAtEnd();
		
		Texture2D captured = new Texture2D(width, heigt, TextureFormat.RGB24, false);
		captured.filterMode = FilterMode.Bilinear;
		uiTexture.mainTexture = captured;
		
		Color32[] colors = captured.GetPixels32();
		Color32[] screenColors = screencapture.GetPixels32();
		
		int readOffset = 0;
		int writeOffset = 0;
		
		for(int y=0; y<heigt; ++y)
		{
			if(y==0 || y==heigt-1)
			{
				for (int x=0; x<width; ++x)
					colors[writeOffset + x] = Color.black;
			}
			else
			{
				// Samples every 16th screen pixel: output column x reads screen column 16*x, so
				// x=2 starts at offset 32.
				int xoffset = readOffset + 32;
				for(int x=2; x<width-2; ++x)
				{
					colors[writeOffset + x] = screenColors[xoffset];
					xoffset+=16;
				}
				
				colors[writeOffset] = colors[writeOffset+width-1] = Color.black;
				colors[writeOffset+1] = Color.Lerp(screenColors[readOffset+16], Color.black, 0.5f);
				colors[writeOffset+width-2] = Color.Lerp(screenColors[readOffset+(width-2)*16], Color.black, 0.5f);
			}
			
			// Each output row skips 16 screen rows.
			readOffset += Screen.width * 16;
			writeOffset += width;
		}
		
		Destroy(screencapture);
			
		captured.SetPixels32(colors);
		captured.Apply();
		
		yield return null;		
		
		int pos = 0;
		int times = 0;
		while(times<10)
		{
			pos = 0;
			for (int y=1; y<heigt - 1; y++)
			{
				pos += width;
				for (int x=pos+1; x<pos + width - 1; x++)
				{
					int r = (colors[x].r<<1) + colors[x+1].r + colors[x-1].r + colors[x+width].r + colors[x-width].r;
					int g = (colors[x].g<<1) + colors[x+1].g + colors[x-1].g + colors[x+width].g + colors[x-width].g;
					int b = (colors[x].b<<1) + colors[x+1].b + colors[x-1].b + colors[x+width].b + colors[x-width].b;
					colors[x] = new Color32((byte)(r/6), (byte)(g/6), (byte)(b/6), 1);
				}
			}
			captured.SetPixels32(colors);
			captured.Apply();
			yield return null;
			++times;
		}
		
	} 
	
}
