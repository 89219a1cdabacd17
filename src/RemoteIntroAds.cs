/*
 * Shows a remotely configured banner and opens its link on the first touch or click. Awake reads
 * the "Remote_Banner" preference as "target URL;image URL" and falls back to the inspector
 * UrlTarget when it is empty or malformed. loadImage saves the downloaded image as a PNG under
 * persistentDataPath and reads that file on later runs. Update disables the component after
 * opening the link, so it opens once.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class RemoteIntroAds : MonoBehaviour {
    public string UrlTarget;
    protected string urlTarget = string.Empty;

    void Awake()
    {
        urlTarget = UrlTarget;
        string banner = PlayerPrefs.GetString("Remote_Banner", string.Empty);
        Debug.Log(banner);
        if (!string.IsNullOrEmpty(banner))
        {
            try
            {
                // A value without ';' makes bannerData[1] throw. The catch below then restores the
                // inspector URL that bannerData[0] had replaced.
                string[] bannerData = banner.Split(';');
                urlTarget = bannerData[0];
                StartCoroutine(loadImage(bannerData[1]));
            }
            catch(System.Exception ex)
            {
                urlTarget = UrlTarget;
                Debug.Log(ex.ToString());
            }
        }
    }

	void Update () 
    {
        // Touch triggers the link unless keyboard input is active; then the left mouse button
        // triggers it.
        if (!Master.InputKeyboard)
        {
            if (Input.touchCount > 0)
            {
                this.enabled = false;
                Application.OpenURL(urlTarget);
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.enabled = false;
                Application.OpenURL(urlTarget);
            }
        }

	}

    IEnumerator loadImage(string imageUrl)
    {
        // LastIndexOf keeps the slash, so filetitle starts with '/' and the check below skips that
        // first character. An image URL with no '/' makes Substring throw.
        string filetitle = imageUrl.Substring(imageUrl.LastIndexOf("/"));
        Debug.Log(filetitle);
        if (!string.IsNullOrEmpty(filetitle) && filetitle.Substring(1).IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
        {
            string filename = string.Format("{0}/{1}.png", Application.persistentDataPath, filetitle);

            // The first run downloads and caches the PNG. Later runs read the cached file through
            // a file URL instead of the network.
            if (!File.Exists(filename))
            {
                Debug.Log("save");
                WWW www = new WWW(imageUrl);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D image = www.texture;
                    GetComponent<UITexture>().mainTexture = image;
                    byte[] bytes = image.EncodeToPNG();
                    File.WriteAllBytes(filename, bytes);
                }
            }
            else
            {
                Debug.Log("load");
                WWW www = new WWW("file:///" + filename);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D image = www.texture;
                    GetComponent<UITexture>().mainTexture = image;
                }
            }
        }
    }
}
