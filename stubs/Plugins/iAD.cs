// Stands in for the ad service (banner and interstitial ads): it shows no ad and keeps what would show.
using UnityEngine;

/// <summary>
/// Lives on the "Menu/iAD" prefab; it names its object "iAD" so that the menus find it, and lasts across levels.
/// </summary>
public class iAD : MonoBehaviour
{
	public static iAD instance;

	public bool BannerVisible;
	public int InterstitialsRequested;

	void Awake()
	{
		instance = this;
		gameObject.name = "iAD";
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public void LoadBanner()
	{
		BannerVisible = true;
	}

	public void LoadInterstitialMenu()
	{
		InterstitialsRequested++;
	}

	public static void LoadBannerIfNeeded()
	{
		if (instance != null) instance.LoadBanner();
	}

	public static void HideBannerIfNeeded()
	{
		if (instance != null) instance.BannerVisible = false;
	}

	public static void LoadInterstitialIfNeeded()
	{
		if (instance != null) instance.InterstitialsRequested++;
	}
}
