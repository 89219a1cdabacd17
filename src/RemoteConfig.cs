/*
 * Downloads a key=value text file when the network is reachable and the last attempt is older than
 * CheckHoursInterval hours. It stores each pair as a PlayerPrefs string. The file name depends on
 * lite or full build and on the lowercase market name. The wait ends after 30 seconds of frame
 * time or on an error.
 */
using UnityEngine;
using System.Collections;

public class RemoteConfig : MonoBehaviour 
{
    public float CheckHoursInterval = 24;
    public string ConfigUrlPrefix = "http://config.example/f18";

	void Start () 
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        // The last attempt is stored as a tick count string. With nothing stored, 0 ticks is year
        // 1, so the first run always downloads.
        if (System.DateTime.Now <= new System.DateTime(long.Parse(PlayerPrefs.GetString("LastDownloadConfig", "0"))).AddHours(CheckHoursInterval))
            return;

        StartCoroutine(downloadConfig());
	}

    System.Collections.IEnumerator downloadConfig()
    {
        // Stamped before the request, so a failed or timed-out download still waits the full
        // interval before trying again.
        PlayerPrefs.SetString("LastDownloadConfig", System.DateTime.Now.Ticks.ToString());

        if (Application.internetReachability == NetworkReachability.NotReachable)
            yield break;

        string cfg_url = string.Empty;

        if (Master.LiteVersion)
            cfg_url = string.Format("{0}/cfg_{1}.txt", ConfigUrlPrefix, Master.Market.ToString().ToLower());
        else
            cfg_url = string.Format("{0}/cfg_pro_{1}.txt", ConfigUrlPrefix, Master.Market.ToString().ToLower());

        Debug.Log(cfg_url);

        WWW w = new WWW(cfg_url);

        float loadDuration = 0;
        // loadDuration sums frame deltas, so the 30 second limit counts game time.
        while (!w.isDone && loadDuration < 30 && w.error == null)
        {
            loadDuration += Time.deltaTime;
            yield return 0;
        }

        if (string.IsNullOrEmpty(w.error) && loadDuration < 30)
        {
            string cfg = w.text;

            Debug.Log(w.text);
            if (!string.IsNullOrEmpty(cfg))
            {
                try
                {
                    string[] sections = cfg.Split('\n');
                    foreach (string s in sections)
                    {
                        if (s.Contains("="))
                        {
                            // The key is the text before the first '=' and the value is everything
                            // after it, so values may contain '='. Lines without '=' are skipped.
                            PlayerPrefs.SetString(s.Split('=')[0], s.Substring(s.IndexOf('=') + 1));
                        }
                    }
                }

                catch (System.Exception ex)
                {
                    Debug.Log(ex.ToString());
                }
            }
        }

        else
        {
            Debug.Log(w.error);
        }
    }
}
