/*
 * Cross-promotion view: InitView shows the first panel, rebuilds the game list from cached
 * PlayerPrefs text and starts downloading a fresher list. reloadMoreGames empties the grid and
 * schedules repos1, which creates one item per entry and links each item's button into an up/down
 * navigation chain from BtnMore to BtnBack. A download triggers another rebuild only when its text
 * differs from the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Linq;

public class MenuViewMore : MenuView
{
	public List<GameObject> Panels;
	public MenuCrossFade CrossFade;

	public UIScrollView ScrollView;
	/// <summary>
	/// Set by callers before loading this view; empty means Back goes to Home.
	/// </summary>
	public static string SourceMenu = string.Empty;
	
	public GameObject BtnStore;
	public GameObject BtnMore;
	public GameObject BtnBack;
	public UIScrollView ScrollView1;
	public GameObject grid1;
	
	
	/// <summary>
	/// The panel currently shown; CrossFadeMiddle swaps it for nextPanel.
	/// </summary>
	protected GameObject ActivePanel;
	GameObject nextPanel;
	
	public override void InitView()
	{
		base.InitView();
		for (int i = 0; i < Panels.Count; i++)
			Panels[i].SetActive(false);
		
		ActivePanel = Panels[0];
		ActivePanel.SetActive(true);
		
		reloadMoreGames();
		StartCoroutine(checkMoreGames());
		
	}
	
	
	public static int ProductID = 0;
	
	public void More() {
		// First throws when no panel is named Moregames; nextPanel is the panel CrossFadeMiddle
		// will show.
		nextPanel = Panels.First( a => a.name == "Moregames");
		CrossFade.CrossFade();
	}
	
	void CrossFadeMiddle()
	{
		// The null check covers the case where no panel has been active yet.
		if (ActivePanel != null)
			ActivePanel.SetActive(false);
		
		ActivePanel = nextPanel;
		ActivePanel.SetActive(true);
		
		reloadMoreGames();
	}
	
	void reloadMoreGames()
	{
		// Children are collected first so the grid's transform is not changed while it is being
		// enumerated.
		List<GameObject> toDelete = new List<GameObject>();
		foreach (Transform elem in grid1.transform)
			toDelete.Add(elem.gameObject);
		
		foreach (var o in toDelete)
		{
			NGUITools.Destroy ((Object) o);
		}
		
		// The rebuild runs 0.1 s later through Invoke by name, so repos1 must keep that name.
		Invoke ("repos1", 0.1f);
	}
	
	public void Back()
	{
		if (string.IsNullOrEmpty(SourceMenu))			
			MenuMaster.instance.LoadView("Home");
		else
			MenuMaster.instance.LoadView(SourceMenu);
	}
	
	IEnumerator checkMoreGames()
	{
		// When offline, nothing is fetched and the cached list stays.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
		string credits_url = string.Empty;
		
		string moregames = PlayerPrefs.GetString("moregames",string.Empty);
		
		// Lite and full versions fetch different list files, chosen by the market name in
		// lowercase.
		if (Master.LiteVersion)		
			credits_url = string.Format("http://services.studio.example/el/more_{0}.txt",Master.Market.ToString().ToLower());
		else
			credits_url = string.Format("http://services.studio.example/el/more_pro_{0}.txt",Master.Market.ToString().ToLower());
		
		// WWW starts the request when it is constructed; the coroutine only waits on it.
		WWW w = new WWW(credits_url);
		float duration = 0f;
		// Polls once per frame until the request finishes, an error appears, or 10 s of
		// accumulated frame time pass.
		while (!w.isDone && duration < 10f && w.error == null) { 
			duration += Time.deltaTime;
			yield return 0;
		}
			
		// Only a completed, error-free fetch within the limit updates the cache, and only changed
		// text causes a rebuild.
		if (w.error == null && duration < 10f)
		{
			if (w.text != moregames)
			{
				PlayerPrefs.SetString("moregames", w.text);
				moregames = w.text;
				reloadMoreGames();
			}
		}
		else
		{
			Debug.Log (w.error + "(" + credits_url + ")");
		}
		}
		
		
	}
	
	void repos1()
	{
		//	kinda coded rows....
		
		UIButtonKeysE prevSelectable = BtnMore.GetComponent<UIButtonKeysE>();
		GameObject tmpgo;
		
		
		string link = "http://www.studio.example";
		string moregames = PlayerPrefs.GetString("moregames",string.Empty);
		
		// With no cached list, five built-in entries are added, each with a store link picked by
		// Master.Market and a default link for other markets.
		if (string.IsNullOrEmpty(moregames))
		{
			switch (Master.Market)
			{
				case eMarket.MAC: link = "https://itunes.apple.com/app/id958958797"; break;
				case eMarket.APPLE: link = "https://itunes.apple.com/app/id930022736"; break;
				case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.helicopter"; break;
				case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.helicopter"; break;
				default: link = "http://www.studio.example"; break;
			}
			
			// Each item is a MoreItem prefab from Resources, parented to grid1 and filled through
			// its MoreBox component.
			tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
			tmpgo.GetComponent<MoreBox>().LoadItem("hs_128","Helicopter Sim - Hellfire Squadron","Join HELLFIRE SQUADRON and launch the attack on the most modern deadly threats.", link);
			// Navigation chain: the new item's first button points up to the previous selectable,
			// the previous one points down to it, and it becomes the new previous. The same three
			// lines follow every item.
			tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
			prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			

			
			switch (Master.Market)
			{
				case eMarket.MAC: link = "https://itunes.apple.com/app/id892705552"; break;
				case eMarket.APPLE: link = "https://itunes.apple.com/app/id890388924"; break;
				case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.f18carrierlandingiipro"; break;
				case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.f18carrierlandingiipro"; break;
				default: link = "http://www.studio.example"; break;
			}
			
			tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
			tmpgo.GetComponent<MoreBox>().LoadItem("f18ii_128","F18 Carrier Landing II PRO","The most advanced aircraft carrier landing system ever created.", link);
			tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
			prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			
			
			
			switch (Master.Market)
			{
				case eMarket.MAC: link = "https://itunes.apple.com/app/airfighters-pro-cyvavan/id802954446"; break;
				case eMarket.APPLE: link = "https://itunes.apple.com/app/airfighters-pro-cyvavan/id802954446"; break;
				case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.airfighterspro"; break;
				case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.airfighterspro"; break;
				default: link = "http://www.studio.example"; break;
			}
			
			tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
			tmpgo.GetComponent<MoreBox>().LoadItem("af_128","AIRFIGHTERS PRO","The most advanced fighter plane flight simulator.", link);
			tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
			prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			
			switch (Master.Market)
			{
				case eMarket.MAC: link = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
				case eMarket.APPLE: link = "http://itunes.apple.com/app/historical-landings/id638728858"; break;
				case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.historicallandings"; break;
				case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.historicallandings"; break;
				default: link = "http://www.studio.example"; break;
			}
			
			tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
			tmpgo.GetComponent<MoreBox>().LoadItem("hl_128","HISTORICAL LANDINGS","Immerse yourself in the flight historical atmospher.", link);
			tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
			prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			
			switch (Master.Market)
			{
				case eMarket.MAC: link = "http://itunes.apple.com/app/hms-destroyer-lite/id490622263"; break;
				case eMarket.APPLE: link = "http://itunes.apple.com/app/hms-destroyer-lite/id490622263"; break;
				case eMarket.GOOGLE: link = "https://play.google.com/store/apps/details?id=it.cyvavan.hmsdestroyer"; break;
				case eMarket.AMAZON: link = "http://www.amazon.com/gp/mas/dl/android?p=it.cyvavan.hmsdestroyer"; break;
				default: link = "http://www.studio.example"; break;
			}
			
			tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
			tmpgo.GetComponent<MoreBox>().LoadItem("hms_128","Battleship Destroyer PRO","Gyroscopic 3D naval warfare simulator. ", link);
			tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
			prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
		}
		else
		{
			// The cached list has one entry per line, with fields separated by ';' in the order
			// LoadItem takes them: icon name, title, description, link. Lines with fewer than four
			// fields, such as a trailing empty line, are skipped, and extra fields are ignored.
			// For example, 'icon;Name;Text;link' makes one item.
			foreach (string more in moregames.Split('\n'))
			{
				string[] values = more.Split(';');
				if (values.Length < 4)
					continue;
				
				tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
				tmpgo.GetComponent<MoreBox>().LoadItem(values[0],values[1],values[2], values[3]);
				tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
				prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
				prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			}
			
			// Mac builds get one extra entry after the downloaded ones.
			if (Master.Market == eMarket.MAC)
			{			
				link = "http://www.studio.example"; 
				tmpgo = (GameObject) NGUITools.AddChild(grid1.gameObject, (GameObject) Resources.Load("Menu/MoreItem"));
				tmpgo.GetComponent<MoreBox>().LoadItem("f18ii_128","F18 Carrier Landing II MAC OSX","The most advanced flight system ever.\nFor Mac OSX with mobile remote support.", link);
				tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0].selectOnUp = prevSelectable;
				prevSelectable.selectOnDown = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
				prevSelectable = tmpgo.GetComponentsInChildren<UIButtonKeysE>(true)[0];
			}
			
		}
		
		// The last item, or BtnMore when no item was added, is linked to BtnBack to close the
		// chain.
		prevSelectable.selectOnDown = BtnBack.GetComponent<UIButtonKeysE>();
		BtnBack.GetComponent<UIButtonKeysE>().selectOnUp = prevSelectable;
		
		// Grid layout and scroll position are refreshed once all children exist.
		grid1.GetComponent<UIGrid>().Reposition();
		ScrollView1.ResetPosition();
	}
	
}
