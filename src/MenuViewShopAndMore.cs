/*
 * Runs the shop screen and the other-games screen of the menu. InitView hides every panel except
 * the first, empties both item grids, schedules repos to refill the store grid, and starts
 * checkMoreGames, which downloads a games list and caches it in PlayerPrefs. Store and More record
 * the panel to show next and start the cross-fade. CrossFadeMiddle then swaps the visible panel
 * and rebuilds its grid through repos or repos1. Both builders chain each new item's UIButtonKeysE
 * up and down so key navigation runs through the list. The static SourceMenu and ProductID decide
 * where Back returns and which store offers appear.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Collections;

public class MenuViewShopAndMore : MenuView
{
#pragma warning disable 67, 169, 108, 114, 162 // ignore "not used" and such warnings

    /// <summary>
    /// InitView shows Panels[0] first. Store and More look panels up by the names "Store" and
    /// "Moregames" with First, which throws InvalidOperationException if no panel has that name.
    /// </summary>
    public List<GameObject> Panels;
    public MenuCrossFade CrossFade;

    public UIScrollView ScrollView;
    public GameObject grid;
    public UILabel LblAds;

    public GameObject BtnStore;
    public GameObject BtnMore;
    public GameObject BtnBack;

    public UIScrollView ScrollView1;
    public GameObject grid1;

    /// <summary>
    /// Only this panel is kept active. CrossFadeMiddle hides it before it activates nextPanel.
    /// </summary>
    protected GameObject ActivePanel;
    /// <summary>
    /// Back loads the view with this name, or "Home" when it is null or empty.
    /// </summary>
    static public string SourceMenu = string.Empty;
	/// <summary>
	/// A value of 0 makes repos list every offer. 1–4 or 6–7 put that product and its bundles
	/// first. Any other value, 5 included, takes repos' last branch.
	/// </summary>
	static public int ProductID = 0;

    /// <summary>
    /// Set by Store or More and read by CrossFadeMiddle, so one of them must run before the swap.
    /// </summary>
    private GameObject nextPanel;

    public override void InitView()
    {
        iAD.HideBannerIfNeeded();

        base.InitView();
        foreach (GameObject p in Panels)
        {
            p.SetActive(false);
        }
        ActivePanel = Panels[0];
        ActivePanel.SetActive(true);

        // The children are copied into a list first, so the loop over the transform does not walk
        // a hierarchy that is being emptied.
        List<GameObject> lG = new List<GameObject>();
        foreach (Transform c in this.grid.transform)
        {
            lG.Add(c.gameObject);
        }

        foreach (GameObject obj in lG)
        {
            NGUITools.Destroy(obj);
        }

        LblAds.enabled = Master.Ads;
        // Invoke finds the method by its name string, so renaming repos means changing this string
        // too.
        Invoke("repos", 0.1f);

        // grid1 is only emptied here. It is filled by repos1, which runs only when CrossFadeMiddle
        // switches to a panel not named "Store".
        lG = new List<GameObject>();
        foreach (Transform c in this.grid1.transform)
        {
            lG.Add(c.gameObject);
        }

        foreach (GameObject obj in lG)
        {
            NGUITools.Destroy(obj);
        }       

        // Only repos1 reads the cached text, so a download that finishes now affects the next
        // rebuild of grid1.
        StartCoroutine(checkMoreGames());
    }

    /// <summary>
    /// Fills the store grid with StoreItem prefabs loaded from Resources, each given a key through
    /// StoreBox.LoadItem. For every added item, selectOnUp points to the previous button, the
    /// previous button's selectOnDown points to it, and it becomes the new previous. The chain
    /// starts at BtnStore and ends pointing down to BtnMore.
    /// </summary>
    private void repos()
    {
        UIButtonKeysE prev = BtnStore.GetComponent<UIButtonKeysE>();
        GameObject UA_1;
		// Full list. Example where only product 1 is owned: scenario2_3_4 appears and sets
		// skipThis, then scenario2, 3 and 4 appear. scenario1_2 does not, because 1 is owned.
		// scenario3_4 appears, scenario1_2_3_4 is skipped, and 5, 6, 7 and 6_7 appear as long as
		// they are unowned.
		if (ProductID == 0)
		{
			if (!ProductScenarioInformations.isProductPurchased(1))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario1");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			// Set when the 2_3_4 bundle has been added, so the 1_2_3_4 bundle is not listed
			// alongside it.
			bool skipThis = false;

			// The 2_3_4 bundle needs product 1 owned and none of 2, 3 and 4 owned.
			if (ProductScenarioInformations.isProductPurchased(1) && !ProductScenarioInformations.isProductPurchased(2) && !ProductScenarioInformations.isProductPurchased(3) && !ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario2_3_4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
				skipThis = true;
			}

			if (!ProductScenarioInformations.isProductPurchased(2))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario2");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			if (!ProductScenarioInformations.isProductPurchased(3))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario3");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			if (!ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
			}
			// A pair bundle appears only when neither of its two products is owned.
			if (!ProductScenarioInformations.isProductPurchased(1) && !ProductScenarioInformations.isProductPurchased(2))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario1_2");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
			}
			if (!ProductScenarioInformations.isProductPurchased(3) && !ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario3_4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
			}

			if (!skipThis)
			{
				// Listed while at least one of products 1–4 is unowned. For example, with 1–3
				// owned and 4 not, it still appears.
				if (!ProductScenarioInformations.isProductPurchased(1) || !ProductScenarioInformations.isProductPurchased(2) || !ProductScenarioInformations.isProductPurchased(3) || !ProductScenarioInformations.isProductPurchased(4))
				{
					UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
					UA_1.GetComponent<StoreBox>().LoadItem("scenario1_2_3_4");
					UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
					prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
					prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
				}
			}

			if (!ProductScenarioInformations.isProductPurchased(5))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario5");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			if (!ProductScenarioInformations.isProductPurchased(6))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario6");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			if (!ProductScenarioInformations.isProductPurchased(7))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario7");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			if (!ProductScenarioInformations.isProductPurchased(6) && !ProductScenarioInformations.isProductPurchased(7))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario6_7");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
			}
		}	
		else if ((ProductID >= 1 && ProductID <=4) || (ProductID >= 6 && ProductID <=7))
		{			
			// Branch for ProductID 1–4 or 6–7. The chosen product comes first if unowned, then the
			// bundles that contain it, then the 1_2_3_4 bundle, then scenario5.
			if (!ProductScenarioInformations.isProductPurchased(ProductID))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				// The key is built from the number. For example, ProductID 3 gives "scenario3".
				UA_1.GetComponent<StoreBox>().LoadItem("scenario" + ProductID);
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			bool skipThis = false;

			// The same 2_3_4 rule as the full list, applied only when the chosen product is 2, 3
			// or 4.
			if (ProductID >= 2 && ProductID <= 4 && ProductScenarioInformations.isProductPurchased(1) && !ProductScenarioInformations.isProductPurchased(2) && !ProductScenarioInformations.isProductPurchased(3) && !ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario2_3_4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
				skipThis = true;
			}

			if (ProductID == 1 || ProductID == 2)
			{
				if (!ProductScenarioInformations.isProductPurchased(1) && !ProductScenarioInformations.isProductPurchased(2))
				{
					UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
					UA_1.GetComponent<StoreBox>().LoadItem("scenario1_2");
					UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
					prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
					prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
				}
			}

			if (ProductID == 3 || ProductID == 4)
			{
				if (!ProductScenarioInformations.isProductPurchased(3) && !ProductScenarioInformations.isProductPurchased(4))
				{
					UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
					UA_1.GetComponent<StoreBox>().LoadItem("scenario3_4");
					UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
					prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
					prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
				}
			}

			if (ProductID == 6 || ProductID == 7)
			{
				if (!ProductScenarioInformations.isProductPurchased(6) && !ProductScenarioInformations.isProductPurchased(7))
				{
					UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
					UA_1.GetComponent<StoreBox>().LoadItem("scenario6_7");
					UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
					prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
					prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
				}
			}
						
			if (!ProductScenarioInformations.isProductPurchased(1) || !ProductScenarioInformations.isProductPurchased(2) || !ProductScenarioInformations.isProductPurchased(3) || !ProductScenarioInformations.isProductPurchased(4))
			{
				// Only 1–4 reach this branch and pass ProductID <= 5, so the 1_2_3_4 bundle is
				// never offered for 6 or 7.
				if (ProductID <= 5 && !skipThis)
				{
					UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
					UA_1.GetComponent<StoreBox>().LoadItem("scenario1_2_3_4");
					UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
					prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
					prev = UA_1.GetComponentInChildren<UIButtonKeysE>(); ;
				}
			}

			if (!ProductScenarioInformations.isProductPurchased(5))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario5");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}
		}
		else
		{
			// Reached for ProductID 5 and for any value outside 0–7. It offers scenario5 if
			// unowned, then at most one of the two larger bundles.
			if (!ProductScenarioInformations.isProductPurchased(5))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario5");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}

			// Because of the if/else-if, the 2_3_4 bundle replaces the 1_2_3_4 bundle rather than
			// joining it.
			if (ProductScenarioInformations.isProductPurchased(1) && !ProductScenarioInformations.isProductPurchased(2) && !ProductScenarioInformations.isProductPurchased(3) && !ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario2_3_4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}
			else if (!ProductScenarioInformations.isProductPurchased(1) || !ProductScenarioInformations.isProductPurchased(2) || !ProductScenarioInformations.isProductPurchased(3) || !ProductScenarioInformations.isProductPurchased(4))
			{
				UA_1 = NGUITools.AddChild(grid.gameObject, Resources.Load("Menu/StoreItem") as GameObject);
				UA_1.GetComponent<StoreBox>().LoadItem("scenario1_2_3_4");
				UA_1.GetComponentInChildren<UIButtonKeysE>().selectOnUp = prev;
				prev.selectOnDown = UA_1.GetComponentInChildren<UIButtonKeysE>();
				prev = UA_1.GetComponentInChildren<UIButtonKeysE>();
			}
		}

        // Points the chain down to BtnMore. If no item was added, this links BtnStore straight to
        // BtnMore.
        prev.selectOnDown = BtnMore.GetComponent<UIButtonKeysE>();

        // Reposition lays out the new children, and ResetPosition moves the scroll view back to
        // its start.
        grid.GetComponent<UIGrid>().Reposition();
        ScrollView.ResetPosition();
    }

    /// <summary>
    /// Only picks the target and starts the fade. The actual panel switch happens in
    /// CrossFadeMiddle.
    /// </summary>
    public void Store()
    {
        nextPanel = Panels.First(a => a.name == "Store");
        CrossFade.CrossFade();
    }

    public void More()
    {
        nextPanel = Panels.First(a => a.name == "Moregames");
        CrossFade.CrossFade();
    }

    /// <summary>
    /// Swaps the visible panel to nextPanel, which must be set or SetActive throws. It then
    /// rebuilds the grid for the new panel after 0.1 s. Any panel not named "Store" is treated as
    /// the other-games panel.
    /// </summary>
    private void CrossFadeMiddle()
    {
        if (ActivePanel != null)
        {
            ActivePanel.SetActive(false);
        }
        ActivePanel = nextPanel;
        ActivePanel.SetActive(true);

        if (ActivePanel.name == "Store")
        {
            List<GameObject> lG = new List<GameObject>();
            foreach (Transform c in this.grid.transform)
            {
                lG.Add(c.gameObject);
            }

            foreach (GameObject obj in lG)
            {
                NGUITools.Destroy(obj);
            }
            // The store grid is rebuilt each time the panel is shown, so purchases made since the
            // last visit change the offers.
            Invoke("repos", 0.1f);
        }
        else
        {
            List<GameObject> lG = new List<GameObject>();
            foreach (Transform c in this.grid1.transform)
            {
                lG.Add(c.gameObject);
            }

            foreach (GameObject obj in lG)
            {
                NGUITools.Destroy(obj);
            }
            // Like repos, repos1 is looked up by its name string.
            Invoke("repos1", 0.1f);
        }            
    }

    public void Back()
    {
        if (string.IsNullOrEmpty(SourceMenu))
            MenuMaster.instance.LoadView("Home");
        else
            MenuMaster.instance.LoadView(SourceMenu);
    }

    /// <summary>
    /// Only tries when the device reports some network reachability. The file name is chosen by
    /// Master.LiteVersion, and the lowercased name of Master.Market is inserted into it.
    /// </summary>
    IEnumerator checkMoreGames()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable) // checkiamo che ci sia connessione
        {
            string credits_url = string.Empty;

            string moregames = PlayerPrefs.GetString("moregames", string.Empty);

            if (Master.LiteVersion)
            {
                credits_url = string.Format("http://services.developer.example/el/more_{0}.txt", Master.Market.ToString().ToLower());
            }
            else
            {
                credits_url = string.Format("http://services.developer.example/el/more_pro_{0}.txt", Master.Market.ToString().ToLower());
            }           

            var w = new WWW(credits_url);
            float duration = 0;
            // Polls once per frame until the request finishes, reports an error, or 30 seconds of
            // summed frame time pass.
            while ((!w.isDone) && (duration < 30) && (w.error == null))
            {
                duration += Time.deltaTime;
                yield return 0;
            }
            // The duration check separates completion from timeout. On a timeout the logged
            // w.error may be null.
            if (w.error == null && duration < 30)
            {
                // PlayerPrefs is written only when the downloaded text differs from the cached
                // copy.
                if (w.text != moregames)
                {
                    PlayerPrefs.SetString("moregames", w.text);
                }
            }
            else
                Debug.Log(w.error);
        }
    }

    /// <summary>
    /// Fills the other-games grid and chains its buttons from BtnMore down to BtnBack. The entries
    /// come from the cached list when there is one, otherwise from five built-in entries.
    /// </summary>
    private void repos1()
    {
        UIButtonKeysE prev = BtnMore.GetComponent<UIButtonKeysE>();
        GameObject mb;

        string link = "http://www.developer.example";

        string moregames = PlayerPrefs.GetString("moregames", string.Empty);
        // With no cached list, each built-in entry gets the link for the current Master.Market.
        // Markets without their own case fall back to the default link.
        if (string.IsNullOrEmpty(moregames))
        {
            switch (Master.Market)
            {
                default: link = "http://www.developer.example"; break;
                case eMarket.MAC: link = "https://itunes.apple.com/app/id958958797"; break;
                case eMarket.APPLE: link = "https://itunes.apple.com/app/id930022736"; break;
                case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.helicopter"; break;
                case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.helicopter"; break;
            }

            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("hs_128", "Helicopter Sim - Hellfire Squadron", "Join HELLFIRE SQUADRON and launch the attack on the most modern deadly threats.", link);
            // GetComponentsInChildren(true) also returns inactive children. Index 0 is the first
            // button found and throws if the prefab has none.
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                default: link = "http://www.developer.example"; break;
                case eMarket.MAC: link = "https://itunes.apple.com/app/id893080397"; break;
                case eMarket.APPLE: link = "https://itunes.apple.com/app/id890389212"; break;
                case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.f18carrierlandingii"; break;
                case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.f18carrierlandingii"; break;
            }

            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("f18ii_128", "F18 Carrier Landing II", "The most advanced aircraft carrier landing system ever created.", link);
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                default: link = "http://www.developer.example"; break;
                case eMarket.MAC: link = "https://itunes.apple.com/us/app/airfighters-cyvavan/id792650358"; break;
                case eMarket.APPLE: link = "https://itunes.apple.com/us/app/airfighters-cyvavan/id792650358"; break;
                case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.airfighterspro"; break;
                case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.airfighterspro"; break;
            }

            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("af_128", "AIRFIGHTERS", "The most advanced fighter plane flight simulator.", link);
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                default: link = "http://www.developer.example"; break;
                case eMarket.MAC: link = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.APPLE: link = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
                case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.historicallandings"; break;
                case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.historicallandings"; break;
            }

            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("hl_128", "HISTORICAL LANDINGS", "Immerse yourself in the flight historical atmospher.", link);
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];

            switch (Master.Market)
            {
                default: link = "http://www.developer.example"; break;
                case eMarket.MAC: link = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564"; break;
                case eMarket.APPLE: link = "http://itunes.apple.com/app/hms-destroyer-lite/id512723564"; break;
                case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.hmsdestroyerlite"; break;
                case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.hmsdestroyerlite"; break;
            }

            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("hms_128", "Battleship Destroyer", "Gyroscopic 3D naval warfare simulator. ", link);
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
        }
        else
        {
            // Cache format is one entry per line, with fields split on ';' as icon name, title,
            // description and link. Lines with fewer than four fields, such as a blank trailing
            // line, are skipped. Extra fields are ignored, so "a;b;c;d;e" uses a to d.
            string[] games = moregames.Split('\n');
            foreach (string game in games)
            {
                string[] gameInfo = game.Split(';');
                if (gameInfo.Length < 4)
                    continue;
                mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
                mb.GetComponent<MoreBox>().LoadItem(gameInfo[0], gameInfo[1], gameInfo[2], gameInfo[3]);
                mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
                prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
                prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            }

            // After the cached entries, one fixed entry with the default link is always added.
            link = "http://www.developer.example";
            mb = NGUITools.AddChild(grid1.gameObject, Resources.Load("Menu/MoreItem") as GameObject);
            mb.GetComponent<MoreBox>().LoadItem("f18ii_128", "F18 Carrier Landing II MAC OSX", "The most advanced flight system ever.\nFor Mac OSX with mobile remote support.", link);
            mb.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prev;
            prev.selectOnDown = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
            prev = mb.GetComponentsInChildren<UIButtonKeysE>(true)[0];
        }

        // Links BtnBack in both directions, so up from Back returns to the last item, or to
        // BtnMore when the grid is empty.
        prev.selectOnDown = BtnBack.GetComponent<UIButtonKeysE>();

        BtnBack.GetComponent<UIButtonKeysE>().selectOnUp = prev;

        grid1.GetComponent<UIGrid>().Reposition();
        ScrollView1.ResetPosition();
    }

    /// <summary>
    /// Passes the request straight to the shared StoreManager instance.
    /// </summary>
    public void Restore()
    {
        StoreManager.instance.Restore();
    }
}
