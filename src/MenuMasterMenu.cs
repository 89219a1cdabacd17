/*
 * Menu-scene variant of MenuMaster that on Start resets what a played level left behind, opens
 * Master.ActiveMenu or else StartView, alternates background music and, when the stored day of
 * year differs from today's, downloads the Meteo text and the ads text into PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;

public class MenuMasterMenu : MenuMaster
{
    /// <summary>
    /// Static, so it survives scene loads: starting from -1 the track sequence is 0, 2, 0, 2 across
    /// menu visits.
    /// </summary>
    static int lastMusic = -1;

    protected override void Awake()
    {
        base.Awake();
        QualitySet.Init(true);
    }

    protected override void Start()
    {
        // These undo PlaySceneLevel and any slowed time: system sleep, no activity indicator,
        // normal time scale.
        InputManager.ActiveInputManager.ScreenSleepSystem();
        Handheld.StopActivityIndicator();
        Time.timeScale = 1f;
        Resources.UnloadUnusedAssets();

        if (GameObject.Find("Manager") == null)
            Instantiate(Resources.Load("Menu/Manager")).name = "Manager";

        if (string.IsNullOrEmpty(Master.ActiveMenu))
        {
            if (!string.IsNullOrEmpty(StartView))
                LoadView(StartView);
        }
        else
            LoadView(Master.ActiveMenu);

        if (!Master.IntroMusicPlayed)
        {
            Master.IntroMusicPlayed = true;
        }

        if (lastMusic==0)
            lastMusic = 2;
        else
            lastMusic = 0;
        BackgroundMusicManager.FadeToMusic(lastMusic);

        GameObject iAD = GameObject.Find("iAD");
        if (iAD != null && Master.Ads)
        {
            iAD.GetComponent<iAD>().LoadBanner();
            iAD.GetComponent<iAD>().LoadInterstitialMenu();
        }

        if (PlayerPrefs.GetInt("LastDownloadedData", 0) != System.DateTime.Now.DayOfYear)
        {
            StartCoroutine(downloadmeteo());
            StartCoroutine(checkCyvavanAds());
            // The day is stored as soon as downloads start, so a failed download is not retried
            // until the day of year changes.
            PlayerPrefs.SetInt("LastDownloadedData", System.DateTime.Now.DayOfYear);
        }
    }

    IEnumerator downloadmeteo()
    {
        string meteo_url = "http://services.example/el/meteo.txt";
        WWW wwwmeteo = new WWW(meteo_url);
        float meteoDuration = 0f;
        // Polls once per frame until done, an error, or 30 seconds of frame time; a timeout leaves
        // the stored text unchanged.
        while (!wwwmeteo.isDone && meteoDuration < 30f && wwwmeteo.error == null)
        {
            meteoDuration += Time.deltaTime;
            yield return 0;
        }

        if (wwwmeteo.error == null && meteoDuration < 30f)
        {
            PlayerPrefs.SetString("Meteo", wwwmeteo.text);
        }
        else
            Debug.Log(wwwmeteo.error);
    }

    IEnumerator checkCyvavanAds()
    {
        // Runs only while no ads text has been stored and the network is reachable, so once saved
        // it is not fetched again here.
        if ( !PlayerPrefs.HasKey("CyvavanAds") && Application.internetReachability != NetworkReachability.NotReachable )
        {
            string credits_url = string.Empty;
            credits_url = string.Format("http://services.example/el/ads_{0}.txt",Master.Market.ToString().ToLower());
            WWW wwwcredits = new WWW(credits_url);
            float creditsDuration = 0f;
            while (!wwwcredits.isDone && creditsDuration < 30f && wwwcredits.error == null)
            {
                creditsDuration += Time.deltaTime;
                yield return 0;
            }

            if (wwwcredits.error == null && creditsDuration < 30f)
            {
                // The first line acts as an id; the text is saved only when it differs from the
                // stored id.
                if(wwwcredits.text.Split('\n')[0] != PlayerPrefs.GetString("CyvavanAdsId",string.Empty))
                {
                    PlayerPrefs.SetString("CyvavanAdsId",wwwcredits.text.Split('\n')[0]);
                    PlayerPrefs.SetString("CyvavanAds",wwwcredits.text);
                }
            }
            else
                Debug.Log(wwwcredits.error);
        }
    }
}
