/*
 * Fills one promotional entry with an icon, title and description, and opens its link when
 * clicked. LoadItem must run before Start, because Start reads the stored icon name. Names
 * containing http are downloaded; others load from Resources under Menu/More.
 */
using UnityEngine;
using System.Collections;

public class MoreBox : MonoBehaviour
{
    string iconName = string.Empty;
    public UITexture TexIcon;
    public UILabel LblTitle;
    public UILabel LblDescription;
    public string Url;

    void Start()
    {
        if (iconName.Contains("http"))
        {
            StartCoroutine(LoadIcon(iconName));
        }
        else
        {
            TexIcon.mainTexture = Resources.Load(string.Format("Menu/More/{0}", iconName)) as Texture2D;
        }
    }
    public void LoadItem(string iconName, string title, string description, string url = "http://www.cyvavan.com")
    {
        this.iconName = iconName;
        LblTitle.text = title;
        LblDescription.text = description;
        Url = url;
    }

    IEnumerator LoadIcon(string icon)
    {
        WWW www = new WWW(icon);
        yield return www;
        // On a failed download the icon texture is left unchanged.
        if (string.IsNullOrEmpty(www.error))
            TexIcon.mainTexture = www.texture;
        www.Dispose();
    }

    public void ItemClick()
    {
        Application.OpenURL(Url);
    }
}
