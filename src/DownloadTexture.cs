/*
 * Downloads the image at url once on Start and shows it at native pixel size on the sibling
 * UITexture. The downloaded texture is destroyed along with the component, since runtime-created
 * textures stay loaded until destroyed.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Very simple image downloader -- downloads a texture asynchronously, assigns it to UITexture.
/// For simplicity's sake it doesn't do any error checking, and doesn't show any progress bars.
/// </summary>

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
	public string url = "http://www.yourwebsite.com/logo.png";

	Texture2D mTex;

	IEnumerator Start ()
	{
		WWW www = new WWW(url);
		yield return www;

		mTex = www.texture;

		if (mTex != null)
		{
			UITexture ut = GetComponent<UITexture>();
			ut.mainTexture = mTex;
			ut.MakePixelPerfect();
		}

		www.Dispose();
	}

	void OnDestroy ()
	{
		if (mTex != null) Destroy(mTex);
	}
}
