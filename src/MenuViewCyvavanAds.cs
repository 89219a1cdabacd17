/*
 * Shows an ad stored as text in PlayerPrefs. It parses key=value lines and fills the title and
 * description for the current language, falling back to english. It also takes an optional link
 * and icon address and records when the ad was shown. The icon downloads in a coroutine after
 * InitView returns. The two click handlers either open the link or move on to the menu scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuViewCyvavanAds : MenuView {

    public UILabel LblTitle;
    public UILabel LblDescription;
    public UITexture BtnTexture;

    /// <summary>
    /// LinkClick opens this value unless InitView replaces it with the stored text's url entry.
    /// </summary>
    protected string linkUrl = "http://www.cyvavan.com";

    public override void InitView() {
        base.InitView();

        // An empty or absent value skips the whole block, leaving the labels as they are.
        string ads = PlayerPrefs.GetString("CyvavanAds");

        if (!string.IsNullOrEmpty(ads)) {
            try {
                Dictionary<string,string> current = new Dictionary<string, string>();

                // Each line is split at its first '=': "title_english=Fly" gives key
                // "title_english" and value "Fly", and "k=a=b" gives key "k" and value "a=b".
                // Lines without '=' are ignored.
                string[] lines = ads.Split('\n');

                foreach (string line in lines) {
                    if (line.Contains("=")) {
                        // If a key appears twice, Dictionary.Add throws and control jumps to the
                        // catch below.
                        current.Add(line.Split('=')[0],line.Substring(line.IndexOf('=') + 1));
                    }
                }

                string title = string.Empty;

                string description = string.Empty;

                // For each label, the current language's key wins, then the english key; with
                // neither, the label gets an empty string.
                if (current.ContainsKey(string.Format("title_{0}", Master.CurrentLanguage))) {
                    title = current[string.Format("title_{0}", Master.CurrentLanguage)];
                } else if (current.ContainsKey(string.Format("title_{0}", "english"))) {
                    title = current [string.Format("title_{0}", "english")];
                } 

                if (current.ContainsKey(string.Format("description_{0}", Master.CurrentLanguage))) {
                    description = current[string.Format("description_{0}", Master.CurrentLanguage)];
                } else if (current.ContainsKey(string.Format("description_{0}", "english"))) {
                    description = current[string.Format("description_{0}", "english")];
                }

                if(current.ContainsKey("url")) {
                    linkUrl = current["url"];
                }

                LblTitle.text = title;
                LblDescription.text = description;

                if(current.ContainsKey("icon")) {
                    // The coroutine runs after InitView returns, so the icon appears once its
                    // download ends.
                    StartCoroutine(LoadIcon(current["icon"]));
                }

                // Saves the current local time as DateTime ticks, in 100-nanosecond units.
                PlayerPrefs.SetString("CyvavanAdsViewedDate",System.DateTime.Now.Ticks.ToString());
            }catch (System.Exception ex) {
                Debug.Log(ex.ToString());
                PlayerPrefs.DeleteKey("CyvavanAds");
            }

            Debug.Log(linkUrl);
        }
    }

    IEnumerator LoadIcon(string icon) {
        WWW www = new WWW(icon);
        // Waits until the download finishes. On an error, the texture and colour stay unchanged.
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
            BtnTexture.mainTexture = www.texture;
            // Opaque white draws the downloaded texture without a tint.
            BtnTexture.color = new Color(1f,1f,1f,1f);
        }
    }

    public void NextClick() {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        // The large activity indicator stays visible while the "menu" scene loads.
        Handheld.StartActivityIndicator();

        Application.LoadLevel("menu");
    }

    public void LinkClick() {
        Debug.Log(linkUrl);
        Application.OpenURL(linkUrl);
    }
}
