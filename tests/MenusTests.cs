// Menus, settings, keys, shop, remote texts, music and remote control, run through the game's own menu classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The objects of a menu scene, made of the game's classes: each view is an object named as MenuMaster looks it up,
// and the widgets its fields point at are children named after the fields.
public static class MenuScene
{
	/// <summary>
	/// Shared by every test, since the list is static; Log fills it with each error or exception
	/// message and its stack, Fresh empties it, and NoErrors fails on anything left in it.
	/// </summary>
	public static readonly List<string> Errors = new List<string>();

	// a fresh engine, empty prefs and fresh game caches, the default keys
	public static void Fresh()
	{
		// The game's own state is reset before the statics below and before Boot, so objects built
		// afterwards start from empty prefs and default keys.
		Support.Fresh();
		// These statics outlive a test; left set, the next test would open on the previous view,
		// believe a remote is connected, or start with an old play box.
		Master.ActiveMenu = string.Empty;
		Master.RemoteControlled = false;
		Master.currentPlayBox = null;
		MenuViewShopAndMore.SourceMenu = string.Empty;
		Errors.Clear();
		// Removing the handler before adding it keeps exactly one subscription however often Fresh
		// runs, so an error is never recorded twice.
		Application.logMessageReceived -= Log;
		Application.logMessageReceived += Log;
		Boot();
	}

	// what the game finds at its start: the persistent GameGlobal object and the prefabs the menus instantiate
	public static void Boot()
	{
		// A frame runs right after the level load, so the load has taken effect before GameGlobal
		// and the prefabs are made.
		Application.LoadLevel(Master.MainMenuLevelName);
		EngineLoop.Frame();

		GameObject global = new GameObject("GameGlobal");
		// Unity defers Awake and OnEnable of components on an inactive object, so the music
		// manager wakes only once its clips and loop flags are set below.
		global.SetActive(false);
		global.AddComponent<InputManager>();
		global.AddComponent<AudioSource>();
		BackgroundMusicManager music = global.AddComponent<BackgroundMusicManager>();
		// Eight mono clips of 44100 × 60 samples at 44100 Hz, one minute each; the music test uses
		// the indices 0, 2, 3 and 7.
		music.audioClips = Enumerable.Range(0, 8).Select(i => AudioClip.Create("music" + i, 44100 * 60, 1, 44100, false, false)).ToArray();
		// Every clip loops except index 7, which the music test checks through source.loop after
		// FadeToMusic(7).
		music.loopClip = Enumerable.Range(0, 8).Select(i => i != 7).ToArray();
		global.SetActive(true);

		// The prefabs are registered under the Resources paths the menus instantiate from; a
		// repeated Boot registers them again under the same paths.
		Prefab("Menu/Manager", "Manager", typeof(NetworkManager));
		Prefab("Menu/iAD", "iAD", typeof(iAD));
		Prefab("Menu/StoreItem", "StoreItem", typeof(StoreBox), typeof(UIButtonKeysE));
		Prefab("Menu/MoreItem", "MoreItem", typeof(MoreBox), typeof(UIButtonKeysE));
	}

	// the game started again on what it saved
	public static void Restart()
	{
		// Prefs are written first so the reload below reads what the test set; Master.Load then
		// refills the statics from them and Boot rebuilds GameGlobal and the prefabs.
		PlayerPrefs.Save();
		EngineLoop.Reset();
		Master.Load();
		Boot();
	}

	static void Log(string text, string stack, LogType type)
	{
		// Only errors and exceptions count; warnings and plain logs pass without failing NoErrors.
		if (type == LogType.Error || type == LogType.Exception)
			Errors.Add(text + "\n" + stack);
	}

	// a prefab: the component filled, and the button of a list row as its child
	static void Prefab(string path, string name, Type component, params Type[] button)
	{
		// Kept inactive while filled, so no component wakes with null fields; it is activated only
		// after registration.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Fill((Component)go.AddComponent(component));
		// Each type in button gets its own child named "Button", so two types would give two such
		// children.
		foreach (Type t in button)
			Child(go, "Button").AddComponent(t);
		Resources.Register(path, go);
		go.SetActive(true);
	}

	// each null public field that holds an object or a component gets a child named after it
	public static T Fill<T>(T owner) where T : Component
	{
		// Only public instance fields are filled; private and static fields stay as the component
		// sets them.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			// A field already set is left alone, so calling Fill twice adds no children; types
			// that are neither GameObject nor a concrete Component are skipped, since an abstract
			// type cannot be added.
			if (f.GetValue(owner) != null || (t != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)))
				continue;
			GameObject child = Child(owner.gameObject, f.Name);
			// A cross-fade child is built by CrossFade, which targets the owner, instead of
			// getting a bare component.
			if (t == typeof(MenuCrossFade))
				f.SetValue(owner, CrossFade(child, owner.gameObject));
			else
				f.SetValue(owner, t == typeof(GameObject) ? child : t == typeof(Transform) ? child.transform : child.AddComponent(t));
		}
		return owner;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		// The name is what Panels and transform.Find look up, and what Fill takes from the field
		// name.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	public static MenuCrossFade CrossFade(GameObject go, GameObject target)
	{
		// The fade object stays inactive until a view change starts one; the tests assert it is
		// inactive again once the change is done.
		go.SetActive(false);
		go.AddComponent<UIPanel>();
		MenuCrossFade fade = go.AddComponent<MenuCrossFade>();
		// Target is the object the fade belongs to: the owner of the field for Fill, the
		// MenuMaster object for Open.
		fade.Target = target;
		return fade;
	}

	// a view, inactive as the scene holds it until MenuMaster opens it; panels are named children
	public static T View<T>(string name, params string[] panels) where T : MenuView
	{
		// Panel children are made before Fill, so they exist by the time the component's fields
		// are filled.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (string panel in panels)
			Child(go, panel);
		return Fill(go.AddComponent<T>());
	}

	public static List<GameObject> Panels(MenuView view, params string[] names)
	{
		// Find searches direct children only; a missing name gives null and the .gameObject access
		// throws, so the names must match those given to View.
		return names.Select(n => view.transform.Find(n).gameObject).ToList();
	}

	// the menu level: its MenuMasterMenu with the cross-fade, the loading page and the views, run until the start view is open
	public static MenuMasterMenu Open(string startView, params MenuView[] views)
	{
		// The object stays inactive until CrossFade, Loading, StartView and Views are set, so
		// MenuMasterMenu wakes with them all in place.
		GameObject go = new GameObject("MenuMaster");
		go.SetActive(false);
		MenuMasterMenu menu = go.AddComponent<MenuMasterMenu>();
		menu.CrossFade = CrossFade(new GameObject("CrossFade"), go);
		menu.Loading = Briefing().gameObject;
		menu.StartView = startView;
		menu.Views = views;
		go.SetActive(true);
		// One second of frames lets the start view's cross-fade finish before the caller asserts
		// on it.
		EngineLoop.Step(1f);
		return menu;
	}

	// the briefing page: its start panel with the level's map, hint, weather and challenge boxes, and the FastLand damage toggles
	static Loading Briefing()
	{
		GameObject go = new GameObject("Loading");
		go.SetActive(false);
		go.AddComponent<UIPanel>();
		// Fill on Loading makes the startPanelManager child, which is then filled as well, since
		// Fill does not recurse into the components it adds.
		Loading loading = Fill(go.AddComponent<Loading>());
		StartPanelManager panel = Fill(loading.startPanelManager);
		panel.gameObject.AddComponent<UIPanel>();
		panel.gameObject.SetActive(false);
		// The four manager components of the start panel get their own widget children the same
		// way.
		foreach (Component c in new Component[] { panel.menuMapManager, panel.menuSuggerimentoManager, panel.menuWeatherManager, panel.challengerResultManager })
			Fill(c);
		// Six toggles under FastLandSelectionGroup, one per damage level; each change calls
		// FastLandLevelChangeLevel on the loading page, so toggling child 4 sets damage level 4 in
		// the briefing test.
		for (int i = 0; i < 6; i++)
		{
			GameObject level = Child(loading.FastLandSelectionGroup.gameObject, "Level" + i);
			level.AddComponent<UIButtonKeysE>();
			level.AddComponent<UIToggle>().onChange.Add(new EventDelegate(loading, "FastLandLevelChangeLevel"));
		}
		loading.startButton.gameObject.AddComponent<UIButtonKeysE>();
		loading.backButton.gameObject.AddComponent<UIButtonKeysE>();
		return loading;
	}

	public static void NoErrors()
	{
		// All collected errors with their stacks form the failure message, so a failing run shows
		// what the game logged.
		Assert.True(Errors.Count == 0, string.Join("\n", Errors));
	}

	// frames until the condition holds, leaving time to the servers' replacement to answer
	public static void Until(Func<bool> done)
	{
		// At most 1500 frames with a 10 ms sleep each, about 15 s of wall time, before the
		// condition must hold.
		for (int i = 0; i < 1500 && !done(); i++)
		{
			EngineLoop.Frame();
			Thread.Sleep(10);
		}
		// The condition is checked once more, so running out of frames fails instead of passing
		// silently.
		Assert.True(done());
	}
}

public class MenusTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so the servers are
	/// stopped after every test.
	/// </summary>
	public void Dispose()
	{
		GameServers.Stop();
	}

	[Fact]
	public void MenuBootOpensTheStartViewWithBannerAndDailyDownloadsAndKeepsOneManager()
	{
		MenuScene.Fresh();
		GameServers.Start();
		// The flight time and pilot name are set before Open, so the home view reads them when it
		// first opens.
		PlayerPrefs.SetFloat("flighttime", 5459f);
		Master.Username = "Rossi";
		MenuViewHome home = MenuScene.View<MenuViewHome>("Home");
		MenuScene.Open("Home", home);

		Assert.Same(home, MenuMaster.instance.ActiveMenuView);
		Assert.True(home.gameObject.activeSelf);
		Assert.Equal("Rossi", home.LblPilotName.text);
		Assert.Equal("01:30", home.LblFlightHour.text);
		Assert.Equal("grado_0_0", home.grado.spriteName);
		Assert.False(home.star.gameObject.activeSelf);
		// Opening the menu level shows the banner and asks for exactly one interstitial.
		Assert.True(iAD.instance.BannerVisible);
		Assert.Equal(1, iAD.instance.InterstitialsRequested);
		// The daily meteo and cross-promotion data arrive from the servers asynchronously, so
		// frames run until both prefs exist.
		MenuScene.Until(() => PlayerPrefs.HasKey("Meteo") && PlayerPrefs.HasKey("CyvavanAds"));
		Assert.StartsWith("ident;", PlayerPrefs.GetString("Meteo"));
		Assert.Equal("1", PlayerPrefs.GetString("CyvavanAdsId"));
		// The download is keyed to today's day of the year, so it runs at most once a day.
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastDownloadedData"));
		// the daily meteo gives each airport in it its weather
		MngWeather egbb = MngMain.getWeather("EGBB");
		// The temperature arrives in kelvin and is expected in Celsius, 284.6 - 273.15 = 11.45;
		// the other four values are wind, wind direction, clouds and weather code as received.
		Assert.Equal(new float[] { 284.6f - 273.15f, 7.5f, 230f, 90f, 500f }, new float[] { egbb.Temperature, egbb.Wind, egbb.WindDirection, egbb.Clouds, egbb.WeatherCode });
		// An airport absent from the meteo has no weather at all, not a default one.
		Assert.Null(MngMain.getWeather("LIRF"));

		// back to the menu level: what lasts across levels is not made twice
		Application.LoadLevel(Master.MainMenuLevelName);
		EngineLoop.Frame();
		MenuScene.Open("Home", MenuScene.View<MenuViewHome>("Home"));
		// After the second Open, one NetworkManager and one iAD still exist.
		Assert.Single(Object.FindObjectsOfType<NetworkManager>());
		Assert.Single(Object.FindObjectsOfType<iAD>());
		MenuScene.NoErrors();
	}

	static MenuViewSettings Settings()
	{
		// The panel names are children of the view and the Panels list keeps their order, so index
		// 0 is Profile and index 3 is Audio in the tests.
		MenuViewSettings settings = MenuScene.View<MenuViewSettings>("Settings", "Profile", "System", "Controls", "Audio", "Info");
		settings.Panels = MenuScene.Panels(settings, "Profile", "System", "Controls", "Audio", "Info");
		return settings;
	}

	[Fact]
	public void LoadViewFadesOutTheOpenViewAndInitsTheNewOne()
	{
		MenuScene.Fresh();
		MenuViewHome home = MenuScene.View<MenuViewHome>("Home");
		MenuViewSettings settings = Settings();
		MenuViewConsiglioAtterraOra advice = MenuScene.View<MenuViewConsiglioAtterraOra>("ConsiglioAtterraOra");
		MenuMaster menu = MenuScene.Open("Home", home, settings, advice);

		// After one frame home hides its Main panel while its object stays active during the fade;
		// after the second step the settings view has replaced it.
		home.Stats();
		EngineLoop.Frame();
		Assert.False(home.Main.activeSelf);
		Assert.True(home.gameObject.activeSelf);
		EngineLoop.Step(1f);
		Assert.Same(settings, menu.ActiveMenuView);
		Assert.False(home.gameObject.activeSelf);
		// The settings view opens on its first panel with the default pilot name, as nothing was
		// saved yet.
		Assert.Equal(new[] { true, false, false, false, false }, settings.Panels.Select(p => p.activeSelf));
		Assert.Equal("Pilot", settings.InpPilot.value);
		Assert.False(menu.CrossFade.gameObject.activeSelf);

		// The Audio panel (index 3) is shown and its name kept under LastSettings, which decides
		// the panel shown at the next opening.
		settings.Audio();
		EngineLoop.Step(1f);
		Assert.True(settings.Panels[3].activeSelf && !settings.Panels[0].activeSelf);
		Assert.Equal("Audio", PlayerPrefs.GetString("LastSettings"));
		// Loading the view that is already open and loading an unknown name both leave no view
		// pending and start no fade.
		menu.LoadView("Settings");
		menu.LoadView("NoSuchView");
		Assert.Null(menu.MenuViewToLoad);
		Assert.False(menu.CrossFade.gameObject.activeSelf);
		// LoadViewImmediate switches without a fade, so no frame is needed before the asserts.
		menu.LoadViewImmediate("Home");
		Assert.Same(home, menu.ActiveMenuView);
		Assert.True(home.gameObject.activeSelf && !settings.gameObject.activeSelf);

		// quick FastLand: a pilot with less than three missions is advised first, then it opens the briefing
		home.FastLand();
		EngineLoop.Step(1f);
		Assert.Same(advice, menu.ActiveMenuView);
		// The saved damage level 2 is what StartFastLand puts into the new play box.
		PlayerPrefs.SetInt("fastland_selectedlevel", 2);
		advice.StartFastLand();
		Assert.Equal(2, Master.currentPlayBox.fastland.DamageLevel);
		Assert.True(menu.Loading.activeSelf);
		// The briefing is closed by hand and home restored, so the next part starts from a plain
		// home view.
		menu.Loading.SetActive(false);
		menu.LoadViewImmediate("Home");

		// a level goes back to the menu it was started from
		Master.ActiveMenu = "Settings";
		Application.LoadLevel(Master.MainMenuLevelName);
		EngineLoop.Frame();
		// Home is the start view, yet ActiveMenu sends the menu to Settings, and LastSettings
		// still shows the Audio panel.
		menu = MenuScene.Open("Home", MenuScene.View<MenuViewHome>("Home"), settings = Settings());
		Assert.Same(settings, menu.ActiveMenuView);
		Assert.True(settings.Panels[3].activeSelf);
		MenuScene.NoErrors();
	}

	// the campaign page with the scenario browsers of the products given: 5 tabs and 6 level buttons each
	static MenuViewCampaign Campaign(params int[] products)
	{
		MenuViewCampaign view = MenuScene.View<MenuViewCampaign>("Campaign");
		GameObject holder = MenuScene.Child(view.gameObject, "Scenarios");
		view.scenariosMenus = products.Select(product =>
		{
			// The product index picks a product, and the campaign is the one sharing its scenario
			// index; the child is named after that campaign's scenario ID.
			ProductInformation info = ProductScenarioInformations.getProductInformations()[product];
			CampaignInformation campaign = ProductScenarioInformations.getCampaignInformations().First(c => c.scenarioIndex == info.scenarioIndex);
			GameObject go = MenuScene.Child(holder, campaign.scenarioID);
			ScenarioMenuCampaign menu = MenuScene.Fill(go.AddComponent<ScenarioMenuCampaign>());
			menu.ScenarioID = campaign.scenarioID;
			menu.ProductID = product;
			menu.thisScenarioHasMissions = campaign.hasMission;
			// Title and BoxInApp are looked up by name on the panel: the tests expect Title shown
			// for owned scenarios and BoxInApp for unowned ones.
			MenuScene.Child(menu.ScenarioPanelReference, "Title");
			MenuScene.Child(menu.ScenarioPanelReference, "BoxInApp");
			menu.tabs = Enumerable.Range(0, 5).Select(i =>
			{
				GameObject tab = MenuScene.Child(go, "Tab" + i);
				tab.AddComponent<UIButton>();
				tab.AddComponent<UIButtonKeysE>();
				// Each tab has a tabOn child and a widget; five tabs per scenario.
				MenuScene.Child(tab, "tabOn").AddComponent<UIWidget>();
				return tab.AddComponent<UIWidget>();
			}).ToArray();
			// The right-arrow links chain tab i-1 to tab i for i from 1 to 4, so the last tab has
			// no right neighbour.
			for (int i = 1; i < 5; i++)
				menu.tabs[i - 1].GetComponent<UIButtonKeys>().selectOnRight = menu.tabs[i].GetComponent<UIButtonKeys>();
			menu.Buttons = Enumerable.Range(0, 6).Select(i =>
			{
				// Six level buttons, each a filled PlayBoxManager with three star children in
				// order.
				PlayBoxManager box = MenuScene.Fill(MenuScene.Child(go, "Level" + i).AddComponent<PlayBoxManager>());
				box.Stars = Enumerable.Range(0, 3).Select(n => MenuScene.Child(box.gameObject, "Star" + n)).ToArray();
				return box.gameObject;
			}).ToArray();
			return (ScenarioMenu)menu;
		}).ToArray();
		return view;
	}

	static bool[] Locks(ScenarioMenu menu)
	{
		// One locked flag per level button, in button order from level 0 to 5.
		return ((ScenarioMenuCampaign)menu).Buttons.Select(b => b.GetComponent<PlayBoxManager>().locked).ToArray();
	}

	static void Gold(ChallengerBase c)
	{
		// A result one step past the gold target is saved, on whichever side hasGold accepts: with
		// a target of 100, 99 is saved if hasGold(99) holds, else 101.
		c.SaveLastValue(c.hasGold(c.targets.gold - 1) ? c.targets.gold - 1 : c.targets.gold + 1);
	}

	[Fact]
	public void CampaignLocksUnboughtScenariosAndOpensLevelsByProgress()
	{
		MenuScene.Fresh();
		MenuViewCampaign view = Campaign(0, 1);
		ScenarioMenuCampaign firstFlight = (ScenarioMenuCampaign)view.scenariosMenus[0], badState = (ScenarioMenuCampaign)view.scenariosMenus[1];
		MenuScene.Open("Campaign", view);
		// Product 0 is owned from the start, with only its first level open; product 1 is not
		// bought, so all six stay locked and its purchase box replaces the title.
		Assert.Equal(new[] { false, true, true, true, true, true }, Locks(firstFlight));
		Assert.Equal(new[] { true, true, true, true, true, true }, Locks(badState));
		Assert.True(firstFlight.ScenarioPanelReference.transform.Find("Title").gameObject.activeSelf);
		Assert.True(badState.ScenarioPanelReference.transform.Find("BoxInApp").gameObject.activeSelf);
		Assert.False(badState.ScenarioPanelReference.transform.Find("Title").gameObject.activeSelf);
		// Before any mission is won the challenge tab has every level locked and shows the locked
		// info text.
		firstFlight.selectTab(1);
		EngineLoop.Step(1.5f);
		Assert.All(Locks(firstFlight), Assert.True);
		Assert.Equal("info_challenge1_locked_new", firstFlight.infoLabel.text);

		// A click on a locked level creates no play box.
		firstFlight.Buttons[0].SendMessage("OnClick");
		Assert.Null(Master.currentPlayBox);

		// three missions won open the next mission and the first challenges; six stars there open the next tab
		for (int i = 0; i < 3; i++)
			MissionSummary.getMission(0, i).SaveSuccess();
		// One gold challenge gives three stars on the first challenge level.
		Gold(ChallengerBase.getChallenger(0, 0));
		// The menu level is loaded again so the page is rebuilt from the saved progress.
		Application.LoadLevel(Master.MainMenuLevelName);
		EngineLoop.Frame();
		MenuScene.Open("Campaign", view = Campaign(0));
		firstFlight = (ScenarioMenuCampaign)view.scenariosMenus[0];
		EngineLoop.Step(1f);
		Assert.All(Locks(firstFlight), Assert.False);
		// The first two buttons give six star flags: three lit on the first challenge, none on the
		// second.
		Assert.Equal(new[] { true, true, true, false, false, false }, firstFlight.Buttons.Take(2).SelectMany(b => b.GetComponent<PlayBoxManager>().Stars).Select(g => g.activeSelf));
		Assert.Equal("info_challenge1_base", firstFlight.infoLabel.text);
		// The chain's next tab is 1, yet with this progress the selection lands on tab 2.
		firstFlight.tabs[0].SendMessage("OnKey", KeyCode.RightArrow);
		Assert.Same(firstFlight.tabs[2].gameObject, UICamera.selectedObject);
		// The page reopened on the challenge tab chosen before, so the first button starts
		// challenge (0, 0) and shows the briefing.
		firstFlight.Buttons[0].SendMessage("OnClick");
		Assert.Same(ChallengerBase.getChallenger(0, 0), Master.currentPlayBox.challenge);
		Assert.True(MenuMaster.instance.Loading.activeSelf);
		firstFlight.selectTab(2);
		EngineLoop.Step(1.5f);
		Assert.All(Locks(firstFlight), Assert.True);
		// A second gold makes six stars, which opens tab 2.
		Gold(ChallengerBase.getChallenger(0, 1));
		firstFlight.selectTab(0);
		EngineLoop.Step(0.5f);
		// Three missions won open levels 0 to 3 of the mission tab, the won ones plus the next,
		// while 4 and 5 stay locked.
		Assert.Equal(new[] { false, false, false, false, true, true }, Locks(firstFlight));
		Assert.True(firstFlight.Buttons[2].GetComponent<PlayBoxManager>().Completed.activeSelf);
		firstFlight.selectTab(2);
		EngineLoop.Step(0.5f);
		Assert.All(Locks(firstFlight), Assert.False);
		// The chosen tab is saved under a pref named after the scenario ID.
		Assert.Equal(2, PlayerPrefs.GetInt("FirstFlight_tabSelected"));

		// after the last mission, Next of the win page goes to the campaign, which starts the first challenge by itself
		Master.currentPlayBox = PlayBox.GetMission(0, 5);
		// The play box of the last mission prepares what comes next before the win page's Next
		// runs.
		Master.currentPlayBox.loadDataForNextPlay();
		new GameObject("Win").AddComponent<MenuViewWin>().Next();
		EngineLoop.Frame();
		// Home is the start view, but the saved menu leads to the campaign, which takes the
		// pending start once, clears AutoStartNext and starts challenge (0, 0).
		MenuScene.Open("Home", Campaign(0));
		Assert.False(Master.AutoStartNext);
		Assert.Same(ChallengerBase.getChallenger(0, 0), Master.currentPlayBox.challenge);
		Assert.True(MenuMaster.instance.Loading.activeSelf);
		Assert.Equal("Campaign", Master.ActiveMenu);
		MenuScene.NoErrors();
	}

	[Fact]
	public void BoughtScenarioOpensItsFirstMission()
	{
		MenuScene.Fresh();
		// Ownership is set for the run and cleared in finally, so a failing assert cannot leave
		// the scenario owned for later tests.
		Support.Own("scenario1_2");
		try
		{
			MenuViewCampaign view = Campaign(1, 3);
			MenuScene.Open("Campaign", view);
			// The bought scenario opens its first level only; product 3 stays fully locked.
			Assert.Equal(new[] { false, true, true, true, true, true }, Locks(view.scenariosMenus[0]));
			Assert.All(Locks(view.scenariosMenus[1]), Assert.True);
			Assert.True(view.scenariosMenus[0].ScenarioPanelReference.transform.Find("Title").gameObject.activeSelf);
		}
		finally
		{
			Support.Own();
		}
	}

	static MenuViewKeys Keys()
	{
		MenuViewKeys keys = MenuScene.View<MenuViewKeys>("Keys");
		// The key row is an inactive template with a KeyCode label and a focusable KeyName label;
		// the grid holds 41 rows made from it.
		keys.keyReference.SetActive(false);
		keys.keyReference.AddComponent<InputKeyText>();
		MenuScene.Child(keys.keyReference, "KeyCode").AddComponent<UILabel>();
		GameObject name = MenuScene.Child(keys.keyReference, "KeyName");
		name.AddComponent<UILabel>();
		name.AddComponent<UIButtonKeysE>();
		return keys;
	}

	static InputKeyText Key(MenuViewKeys keys, string pref)
	{
		// Single throws when no row or more than one row uses the pref, so each key pref must
		// appear exactly once.
		return keys.grid.GetComponentsInChildren<InputKeyText>().Single(k => k.KeyPrefCode == pref);
	}

	static MenuViewMeteo Meteo()
	{
		MenuViewMeteo meteo = MenuScene.View<MenuViewMeteo>("Meteo");
		// Three steps give the slider values 0, 0.5 and 1.
		meteo.SldMode.numberOfSteps = meteo.SldTime.numberOfSteps = 3;
		return meteo;
	}

	[Fact]
	public void SettingsWeatherAndARebindSurviveARestart()
	{
		MenuScene.Fresh();
		MenuViewSettings settings = Settings();
		MenuViewKeys keys = Keys();
		MenuViewMeteo meteo = Meteo();
		MenuMaster menu = MenuScene.Open("Settings", settings, keys, meteo);
		// The keys slider at 1 makes SetupKeys open the keys view.
		settings.SldKeys.value = 1f;
		settings.SetupKeys();
		EngineLoop.Step(1f);
		Assert.Equal(41, keys.grid.transform.childCount);
		InputKeyText gear = Key(keys, "KeyGear");
		Assert.Equal("[ G ]", gear.LblKey.text);
		// Until a key is pressed, the row shows the waiting text.
		gear.changeClick();
		Assert.Equal("PRESS...", gear.LblKey.text);
		// A frame passes before X goes down, and Z is pressed only after X's frame, so only the
		// first key after the click is bound and Z changes nothing.
		EngineLoop.Frame();
		Input.SetKey(KeyCode.X, true);
		EngineLoop.Frame();
		Input.SetKey(KeyCode.X, false);
		Input.SetKey(KeyCode.Z, true);
		EngineLoop.Frame();
		Assert.Equal("[ X ]", gear.LblKey.text);
		Assert.Equal(KeyCode.X, InputKeys.getKeyCodeOf("KeyGear"));
		menu.LoadView("Meteo");
		EngineLoop.Step(1f);
		// Mode 1 shows the settings engine and time 0.5 the dawn label, giving "SETTINGS DAWN".
		meteo.SldMode.value = 1f;
		meteo.Mode();
		meteo.SldTime.value = 0.5f;
		meteo.MeteoTime();
		meteo.SldClouds.value = 0.7f;
		Assert.True(meteo.PanelSettings.activeSelf);
		Assert.Equal("SETTINGS DAWN", meteo.LblMeteoEngine.text + " " + meteo.LblMeteoTime.text);
		// Leaving the page stores the chosen engine as "settings".
		meteo.Home();
		Assert.Equal("settings", Master.WeatherEngine);
		menu.LoadView("Settings");
		EngineLoop.Step(1f);

		settings.SldMaster.value = 0f;
		settings.SldRadio.value = 0f;
		settings.SldMusicVolume.value = 0.8f;
		settings.SldSensitivity.value = 0.9f;
		settings.SldQuality.value = 1f;
		settings.QualityChanged();
		// The name's tab and newline are dropped; it is read back without them after the restart.
		settings.InpPilot.value = "Bianchi\t\n";
		settings.PilotNameChange();
		settings.SldFullScreen.value = 1f;
		// The quality slider at 1 gives the full detail label, and global level 3 once the page is
		// left.
		Assert.Equal("Details Full", settings.LblQuality.text);
		settings.Home();
		EngineLoop.Step(1f);
		Assert.Equal(3, QualitySet.GlobalLevel);
		Assert.True(ImmersiveMode.Requested);

		MenuScene.Restart();
		// The master slider at 0 is applied to the listener volume as soon as the game starts
		// again.
		Assert.Equal(0f, AudioListener.volume);
		// The page opens on Meteo this time, with the sliders read back from the prefs.
		menu = MenuScene.Open("Meteo", settings = Settings(), keys = Keys(), meteo = Meteo());
		Assert.Equal(new[] { 1f, 0.5f, 0.7f }, new[] { meteo.SldMode, meteo.SldTime, meteo.SldClouds }.Select(s => s.value));
		Assert.Equal("settings", Master.WeatherEngine);
		menu.LoadView("Settings");
		EngineLoop.Step(1f);
		// SldMusic was not touched and reads 1; the others read back what was set before the
		// restart.
		Assert.Equal(new[] { 0f, 0f, 1f, 0.8f, 0.9f, 1f, 1f }, new[] { settings.SldMaster, settings.SldRadio, settings.SldMusic, settings.SldMusicVolume, settings.SldSensitivity, settings.SldQuality, settings.SldFullScreen }.Select(s => s.value));
		Assert.Equal("Bianchi", settings.InpPilot.value);
		Assert.Equal("Bianchi", Master.Username);
		settings.SldKeys.value = 1f;
		settings.SetupKeys();
		EngineLoop.Step(1f);
		Assert.Equal("[ X ]", Key(keys, "KeyGear").LblKey.text);
		// Reset puts the default keys back, so the gear key shows G again.
		keys.Reset();
		Assert.Equal("[ G ]", Key(keys, "KeyGear").LblKey.text);
		MenuScene.NoErrors();
	}

	static MenuViewShopAndMore Shop()
	{
		// The view has two panels, Store and Moregames, and a UIGrid on each list; the buttons are
		// focusable so the key chain can reach them.
		MenuViewShopAndMore shop = MenuScene.View<MenuViewShopAndMore>("ShopAndMore", "Store", "Moregames");
		shop.Panels = MenuScene.Panels(shop, "Store", "Moregames");
		shop.grid.AddComponent<UIGrid>();
		shop.grid1.AddComponent<UIGrid>();
		foreach (GameObject button in new[] { shop.BtnStore, shop.BtnMore, shop.BtnBack })
			button.AddComponent<UIButtonKeysE>();
		return shop;
	}

	[Theory]
	[InlineData(0, "BAD STATE|STORM|CRITICAL|EXTREME CHALLENGES|BAD STATE + STORM|CRITICAL + EXTREME CHALLENGES|BAD STATE + STORM + CRITICAL + EXTREME CHALLENGES|FLIGHT SIMULATOR|SONIC BANG|HEAVY LOAD|SONIC BANG + HEAVY LOAD")]
	[InlineData(3, "CRITICAL|CRITICAL + EXTREME CHALLENGES|BAD STATE + STORM + CRITICAL + EXTREME CHALLENGES|FLIGHT SIMULATOR")]
	[InlineData(7, "HEAVY LOAD|SONIC BANG + HEAVY LOAD|FLIGHT SIMULATOR")]
	[InlineData(5, "FLIGHT SIMULATOR|BAD STATE + STORM + CRITICAL + EXTREME CHALLENGES")]
	public void ShopListsWhatIsNotBoughtAndNothingGetsBought(int product, string titles)
	{
		MenuScene.Fresh();
		MenuViewShopAndMore shop = Shop();
		// The product picks which items the store lists; the expected titles follow in list order.
		MenuViewShopAndMore.ProductID = product;
		MenuScene.Open("ShopAndMore", shop);
		StoreBox[] items = shop.grid.GetComponentsInChildren<StoreBox>();
		Assert.Equal(titles.Split('|'), items.Select(b => b.LblTitle.text));
		// Every price shows "-", as no store price is known here.
		Assert.All(items, b => Assert.Equal("-", b.LblPrice.text));
		UIButtonKeys key = shop.BtnStore.GetComponent<UIButtonKeys>();
		// Down from the store button passes through each item's Button child, whose parent is the
		// item, and the last item leads down to the More button.
		for (int i = 0; i < items.Length; i++)
			Assert.Same(items[i].gameObject, (key = key.selectOnDown).transform.parent.gameObject);
		Assert.Same(shop.BtnMore, key.selectOnDown.gameObject);

		// A click on an item and a restore buy nothing.
		items[0].ItemClick();
		shop.Restore();
		Assert.Empty(Master.PurchasedItems);
		MenuScene.NoErrors();
	}

	[Fact]
	public void ConfigMoreGamesAndCrossPromotionComeFromTheServers()
	{
		MenuScene.Fresh();
		GameServers.Start();
		// RemoteConfig asks the servers for the configuration; the three prefs appear as their
		// answers arrive.
		new GameObject("Config").AddComponent<RemoteConfig>();
		MenuViewShopAndMore shop = Shop();
		MenuViewCyvavanAds ads = MenuScene.View<MenuViewCyvavanAds>("CyvavanAds");
		MenuScene.Open("ShopAndMore", shop, ads);
		MenuScene.Until(() => PlayerPrefs.HasKey("Remote_Banner") && PlayerPrefs.HasKey("moregames") && PlayerPrefs.HasKey("CyvavanAds"));
		// The remote banner is saved as the page to open and the image address, separated by a
		// semicolon.
		Assert.Equal("http://www.studio.example;http://services.example/el/blank.png", PlayerPrefs.GetString("Remote_Banner"));

		// More shows the list of other games, which fills grid1 from the downloaded data.
		shop.More();
		EngineLoop.Step(1f);
		MoreBox[] games = shop.grid1.GetComponentsInChildren<MoreBox>();
		Assert.Equal(new[] { "Helicopter game", "Carrier landing game" }, games.Take(2).Select(g => g.LblTitle.text));
		Assert.Equal("Land a jet on the deck of a carrier.", games[1].LblDescription.text);
		// The icon downloads after the list is shown, so frames run until its texture is set.
		MenuScene.Until(() => games[0].TexIcon.mainTexture != null);
		// A tap on a game opens its page, recorded in Application.LastOpenedURL.
		games[0].ItemClick();
		Assert.Equal("http://www.studio.example", Application.LastOpenedURL);

		MenuMaster.instance.LoadView("CyvavanAds");
		EngineLoop.Step(1f);
		Assert.Equal("A new flight game", ads.LblTitle.text);
		Assert.Equal("Fly and land on airports around the world.", ads.LblDescription.text);
		// The promotion's image also arrives later; the link is opened only after it is shown.
		MenuScene.Until(() => ads.BtnTexture.mainTexture != null);
		ads.LinkClick();
		Assert.Equal("http://www.studio.example/details?id=example.flight.game", Application.LastOpenedURL);

		// the banner of the remote configuration: its image is downloaded once and kept, a tap opens its page
		for (int run = 0; run < 2; run++)
		{
			GameObject banner = new GameObject("Banner");
			banner.SetActive(false);
			UITexture texture = banner.AddComponent<UITexture>();
			RemoteIntroAds intro = banner.AddComponent<RemoteIntroAds>();
			banner.SetActive(true);
			MenuScene.Until(() => texture.mainTexture != null);
			// The image is kept in persistentDataPath under its file name with a second ".png", so
			// the second run finds it already saved.
			Assert.True(System.IO.File.Exists(Application.persistentDataPath + "//blank.png.png"));
			// A mouse press and release over one frame counts as a tap, which disables the intro.
			Input.SetMouseButton(0, true);
			EngineLoop.Frame();
			Input.SetMouseButton(0, false);
			Assert.False(intro.enabled);
		}
		MenuScene.NoErrors();
	}

	[Fact]
	public void MusicFadesBetweenClipsMutesAndStops()
	{
		MenuScene.Fresh();
		BackgroundMusicManager music = Object.FindObjectOfType<BackgroundMusicManager>();
		AudioSource source = music.audio;
		// Each check compares the state, the clip by identity and the volume within 0.03.
		Action<BackgroundMusicManagerState, int, float> check = (state, clip, volume) =>
		{
			Assert.Equal(state, music.state);
			Assert.Same(music.audioClips[clip], source.clip);
			Assert.Equal(volume, source.volume, 0.03f);
		};
		EngineLoop.Step(0.5f);
		// The fade-in rises by about 0.3 per second: 0.15 after 0.5 s, full 0.3 after 1.1 s.
		check(BackgroundMusicManagerState.FadeIn, 0, 0.15f);
		EngineLoop.Step(0.6f);
		check(BackgroundMusicManagerState.Playing, 0, 0.3f);
		BackgroundMusicManager.FadeToMusic(2);
		EngineLoop.Step(0.5f);
		// The old clip fades out first, from 0.3 down to 0.15 after 0.5 s, before the new one
		// starts.
		check(BackgroundMusicManagerState.FadeToOtherClip, 0, 0.15f);
		EngineLoop.Step(0.6f);
		// After 1.1 s in all the switch is done and clip 2 fades in from near zero.
		check(BackgroundMusicManagerState.FadeIn, 2, 0.03f);
		EngineLoop.Step(1.1f);
		check(BackgroundMusicManagerState.Playing, 2, 0.3f);
		Assert.True(source.isPlaying);

		BackgroundMusicManager.MusicEnabled = false;
		EngineLoop.Step(1.1f);
		// Turning music off ends in Muted with volume 0 and playback stopped.
		check(BackgroundMusicManagerState.Muted, 2, 0f);
		Assert.False(source.isPlaying);
		// The clip asked for while muted is the one that plays once music is on again.
		BackgroundMusicManager.FadeToMusic(3);
		BackgroundMusicManager.MusicEnabled = true;
		EngineLoop.Step(1.1f);
		check(BackgroundMusicManagerState.Playing, 3, 0.3f);
		BackgroundMusicManager.MusicVolume = 0.5f;
		// While playing, a new volume takes effect at once, without stepping a frame.
		check(BackgroundMusicManagerState.Playing, 3, 0.5f);
		// turned down to 0 and, during the fade, up again to less than it still plays at
		BackgroundMusicManager.MusicVolume = 0f;
		EngineLoop.Step(0.5f);
		BackgroundMusicManager.MusicVolume = 0.1f;
		check(BackgroundMusicManagerState.Playing, 3, 0.1f);
		BackgroundMusicManager.MusicVolume = 0.5f;
		BackgroundMusicManager.Stop();
		EngineLoop.Step(1.1f);
		check(BackgroundMusicManagerState.Stopped, 3, 0f);
		Assert.False(source.isPlaying);
		BackgroundMusicManager.FadeToMusic(7);
		EngineLoop.Step(0.2f);
		// After Stop the next clip reaches the set volume within 0.2 s, with no second-long fade.
		check(BackgroundMusicManagerState.Playing, 7, 0.5f);
		Assert.False(source.loop);

		// the radio of a level: one message waits for the one playing; switched off in the settings it is silent
		Resources.Register("Audio/tower", AudioClip.Create("tower", 44100 * 2, 1, 44100, false, false));
		GameObject go = new GameObject("Radio");
		go.AddComponent<AudioSource>();
		AudioRadio radio = go.AddComponent<AudioRadio>();
		radio.AddAudioMessage("tower");
		radio.AddAudioMessage("msg");
		// The first message plays at full volume while the second waits; after the two-second clip
		// ends the second plays and the queue is empty.
		EngineLoop.Step(1f);
		Assert.Equal("tower", radio.audio.clip.name);
		Assert.Equal(1f, radio.audio.volume);
		EngineLoop.Step(1.1f);
		Assert.Equal("msg", radio.audio.clip.name);
		Assert.Empty(radio.SecondaryMessage);
		// With the radio switched off, a radio made afterwards plays at volume 0.
		BackgroundMusicManager.AudioRadioEnabled = false;
		radio = new GameObject("Radio2", typeof(AudioSource), typeof(AudioRadio)).GetComponent<AudioRadio>();
		EngineLoop.Frame();
		Assert.Equal(0f, radio.audio.volume);
		MenuScene.NoErrors();
	}

	[Fact]
	public void RemoteDeviceDrivesTheReplayOfTheServersLevel()
	{
		MenuScene.Fresh();
		MenuViewSettings settings = Settings();
		MenuViewServer server = MenuScene.View<MenuViewServer>("Server");
		MenuViewRemote remote = MenuScene.View<MenuViewRemote>("Remote");
		MenuViewHome home = MenuScene.View<MenuViewHome>("Home");
		MenuMaster menu = MenuScene.Open("Settings", settings, server, remote, home);
		// One process plays both devices; localAddress is set to the tablet's before it becomes
		// the server and to the phone's before the remote searches.
		Network.localAddress = "192.168.1.20";	// the tablet
		settings.SldServer.value = 1f;
		// The server slider at 1 makes Server start a server and show both help texts.
		settings.Server();
		EngineLoop.Step(1f);
		Assert.True(Network.isServer);
		Assert.Equal("serverhelp\n\nnetworkhelp", server.LblText.text);

		// the remote device (the phone) looks for the server on its network and, once connected, goes to its home page
		Network.localAddress = "192.168.1.31";
		menu.LoadView("Remote");
		// 21 seconds of frames leave time for the search to find the server and connect.
		EngineLoop.Step(21f);
		Assert.True(Master.RemoteControlled);
		Assert.Equal("192.168.1.20", NetworkManager.ActiveNetworkManager.ServerIP);
		Assert.Equal("connectedto", remote.LblText.text);
		// Two more seconds let the remote go on to its home view.
		EngineLoop.Step(2f);
		Assert.Same(home, menu.ActiveMenuView);

		// in a level the remote's choices reach the server's replay (low details: the test level's shadow has no ShadowFollow)
		PlayerPrefs.SetString("DetailLevel", "Details Low");
		Application.LoadLevel("level1");
		EngineLoop.Frame();
		LevelScene.Start(PlayBox.GetMission(0, 1));
		Master.RemoteControlled = true;	// LevelScene.Start clears it
		LevelScene.Run(3f);
		menu = MenuMaster.instance;
		// The remote's Replay reaches the server's menu, which opens the Replay view and turns
		// replay on.
		new GameObject("EndRemote").AddComponent<MenuViewEndRemote>().Replay();
		EngineLoop.Step(1f);
		Assert.Equal("Replay", menu.ActiveMenuView.name);
		Assert.True(Master.Replay);
		MenuViewReplayRemote replay = new GameObject("ReplayRemote").AddComponent<MenuViewReplayRemote>();
		Assert.Equal(1f, Time.timeScale);
		// Play/pause toggles the time scale from 1 to 0 within one frame.
		replay.PlayPause();
		EngineLoop.Frame();
		Assert.Equal(0f, Time.timeScale);
		// Back leaves replay and shows the End view.
		replay.Back();
		EngineLoop.Step(1f);
		Assert.False(Master.Replay);
		Assert.Equal("End", menu.ActiveMenuView.name);

		// the remote leaves: the server drops it and goes back to its menu
		new GameObject("PauseRemote").AddComponent<MenuViewPauseRemote>().Exit();
		// Half a second lets the server drop the client and load the menu level again.
		EngineLoop.Step(0.5f);
		Assert.False(Master.RemoteControlled);
		Assert.False(Network.isClient);
		Assert.Equal(Master.MainMenuLevelName, Application.loadedLevelName);
		MenuScene.NoErrors();
	}

	[Fact]
	public void OnlyAnOwnedAircraftIsChosenAndAnUnownedOneLeadsToTheShop()
	{
		MenuScene.Fresh();
		MenuViewAircraft view = MenuScene.View<MenuViewAircraft>("Aircraft");
		SlideAircraft slide = MenuScene.Fill(MenuScene.Child(view.gameObject, "Slide").AddComponent<SlideAircraft>());
		// The lock icon is filled and its target gets a widget so it can be shown and hidden.
		MenuScene.Fill(slide.lockIcon).target.gameObject.AddComponent<UIWidget>();
		slide.pages = 3;
		slide.LblAircraftTitle.gameObject.AddComponent<UILabelWriter>();
		slide.LblAircraftFullDescription.gameObject.AddComponent<UILabelWriter>();
		MenuViewShopAndMore shop = Shop();
		MenuViewHome home = MenuScene.View<MenuViewHome>("Home");
		MenuMaster menu = MenuScene.Open("Aircraft", view, shop, home);
		// The page opens on the selected aircraft, unlocked, with no previous page.
		Assert.Equal(AircraftsData.Aircraft[AircraftsData.R340].Title, slide.LblAircraftTitle.text);
		Assert.True(slide.lockIcon.isHide);
		Assert.False(slide.Prev.gameObject.activeSelf);

		// Paging shows the next aircraft without changing the selected one; it is not owned, so
		// the lock shows.
		slide.NextPage();
		Assert.Equal(AircraftsData.RU145, Master.ShowedAircraft);
		Assert.Equal(AircraftsData.R340, Master.Aircraft);
		Assert.False(slide.lockIcon.isHide);
		// Choosing an unowned aircraft opens the shop with the items that contain it.
		view.AircraftSelectOrBuy();
		EngineLoop.Step(1f);
		Assert.Same(shop, menu.ActiveMenuView);
		Assert.Equal(new[] { "SONIC BANG", "SONIC BANG + HEAVY LOAD", "FLIGHT SIMULATOR" }, shop.grid.GetComponentsInChildren<StoreBox>().Select(b => b.LblTitle.text));
		// Back returns to the page the shop was opened from.
		shop.Back();
		EngineLoop.Step(1f);
		Assert.Same(view, menu.ActiveMenuView);
		// Paging back to the owned aircraft saves it as the shown one, and choosing it goes home.
		slide.PrevPage();
		Assert.Equal(AircraftsData.R340, PlayerPrefs.GetString("ShowedAircraft"));
		view.AircraftSelectOrBuy();
		EngineLoop.Step(1f);
		Assert.Same(home, menu.ActiveMenuView);
		MenuScene.NoErrors();
	}

	[Fact]
	public void ResetOfProgressClearsTheStatsOfTheProfile()
	{
		MenuScene.Fresh();
		MissionSummary.getMission(0, 0).SaveSuccess();
		Gold(ChallengerBase.getChallenger(0, 0));
		Master.Username = "Verdi";
		MenuViewSettings settings = Settings();
		MenuViewReset reset = MenuScene.View<MenuViewReset>("Reset");
		MenuMaster menu = MenuScene.Open("Settings", settings, reset);
		int missions = MissionSummary.getAllMissions().Count, challenges = ChallengerBase.getAllChallengers().Count;
		// One mission, one challenge with gold, and its three stars: with M missions and C
		// challenges the text starts "1/M\n1/C\n1/C\n3/3C".
		Assert.StartsWith(string.Format("1/{0}\n1/{1}\n1/{1}\n3/{2}\n", missions, challenges, challenges * 3), settings.LabelResult.text);
		// Achievements and Leaderboards are called only to check that they log no error.
		settings.Achievements();
		settings.Leaderboards();
		// The slider at 0.6 is not enough and Reset stays on settings; at 1 it opens the reset
		// view, whose Reset returns to settings.
		settings.SldReset.value = 0.6f;
		settings.Reset();
		EngineLoop.Step(1f);
		Assert.Same(settings, menu.ActiveMenuView);
		settings.SldReset.value = 1f;
		settings.Reset();
		EngineLoop.Step(1f);
		reset.Reset();
		EngineLoop.Step(1f);
		Assert.Same(settings, menu.ActiveMenuView);
		// the default keys and the detail level of the device again, as at a first start
		Assert.Equal((KeyCode.Q, QualitySet.GlobalLevel), (InputKeys.getKeyCodeOf("KeyThrottleUp"), Mathf.RoundToInt(settings.SldQuality.value * 2f) + 1));
		Assert.StartsWith(string.Format("0/{0}\n0/{1}\n0/{1}\n0/{2}\n", missions, challenges, challenges * 3), settings.LabelResult.text);
		Assert.Equal("Pilot", settings.InpPilot.value);
		Assert.False(MissionSummary.getMission(0, 0).success);
		MenuScene.NoErrors();
	}

	[Fact]
	public void BriefingStartsTheChosenLevelAndKeepsTheFastLandDamageLevel()
	{
		MenuScene.Fresh();
		MenuViewCampaign campaign = Campaign(0);
		MenuMaster menu = MenuScene.Open("Campaign", campaign);
		Loading loading = menu.Loading.GetComponent<Loading>();
		StartPanelManager panel = loading.startPanelManager;
		((ScenarioMenuCampaign)campaign.scenariosMenus[0]).Buttons[0].SendMessage("OnClick");
		// StartLoading is sent as the game sends it, and two seconds let the briefing fill its
		// boxes and hide the campaign.
		loading.SendMessage("StartLoading");
		EngineLoop.Step(2f);
		Assert.False(campaign.gameObject.activeSelf);
		// A mission shows the hint box only, not the challenge or FastLand boxes.
		Assert.True(panel.suggerimentoInfoBox.activeSelf && !panel.challengerInfoBox.activeSelf && !panel.fastLandSettingBox.activeSelf);
		Assert.Equal("FIRST FLIGHT - " + MissionSummary.getMission(0, 0).airport.Name, panel.menuMapManager.airportTitle.GetComponent<UILabel>().text);
		Assert.Equal(1f, panel.buttons.alpha);
		loading.Play();
		EngineLoop.Step(1f);
		// Play loads level1 with the mission's own level name.
		Assert.Equal("level1", Application.loadedLevelName);
		Assert.Equal("EL_Mission0000", Master.currentPlayBox.SelectedLevelName);

		// FastLand from home: the damage level picked on the briefing is kept; closing it goes back home
		for (int i = 0; i < 3; i++)
			MissionSummary.getMission(0, i).SaveSuccess();
		Application.LoadLevel(Master.MainMenuLevelName);
		EngineLoop.Frame();
		MenuViewHome home = MenuScene.View<MenuViewHome>("Home");
		// Home is the start view, but ActiveMenu is still "Campaign" from the click above, so the
		// campaign opens; its Home goes to the home view.
		menu = MenuScene.Open("Home", home, campaign = Campaign(0));
		Assert.Same(campaign, menu.ActiveMenuView);
		campaign.Home();
		EngineLoop.Step(1f);
		loading = menu.Loading.GetComponent<Loading>();
		// The play box is cleared so FastLand must make a new one.
		Master.currentPlayBox = null;
		// With three missions won no advice page comes first, and the briefing opens over the home
		// view.
		home.FastLand();
		Assert.True(Master.currentPlayBox.isFastLand);
		Assert.True(menu.Loading.activeSelf);
		Assert.Same(home, menu.ActiveMenuView);
		loading.SendMessage("StartLoading");
		EngineLoop.Step(1f);
		Assert.True(loading.startPanelManager.fastLandSettingBox.activeSelf);
		// Damage level 0 is checked at first.
		Assert.True(loading.FastLandSelectionGroup.GetChild(0).GetComponent<UIToggle>().value);
		// Checking toggle 4 calls FastLandLevelChangeLevel, which sets damage level 4 in the play
		// box.
		loading.FastLandSelectionGroup.GetChild(4).GetComponent<UIToggle>().value = true;
		Assert.Equal(4, Master.currentPlayBox.fastland.DamageLevel);
		// Closing the briefing shows home again and saves the chosen level under
		// fastland_selectedlevel.
		loading.close();
		EngineLoop.Step(1f);
		Assert.False(menu.Loading.activeSelf);
		Assert.True(home.gameObject.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("fastland_selectedlevel"));
		MenuScene.NoErrors();
	}

	static GameObject Labels(GameObject parent, string name, params string[] labels)
	{
		GameObject go = MenuScene.Child(parent, name);
		go.AddComponent<UIButton>();
		go.AddComponent<UIButtonKeysE>();
		foreach (string label in labels)
			MenuScene.Child(go, label).AddComponent(label.EndsWith("Icon") || label == "icon" || label == "lock" ? typeof(UISprite) : typeof(UILabel));
		return go;
	}

	[Fact]
	public void FreeFlightPageShowsTheRouteAircraftWeatherAndStaysLockedUnbought()
	{
		MenuScene.Fresh();
		// The weather engine pref makes the page start on the settings weather, whose icon the
		// page must show.
		PlayerPrefs.SetString("weatherengine", "settings");
		Master.FlyPlan.AddTarget(MngMain.getAirport("KLAS"));
		MenuViewFlightSimulator view = MenuScene.View<MenuViewFlightSimulator>("FlightSimulator");
		GameObject go = MenuScene.Child(MenuScene.Child(view.gameObject, "Scenarios"), "FlightSimulator");
		ScenarioMenuFlightSimulator page = MenuScene.Fill(go.AddComponent<ScenarioMenuFlightSimulator>());
		view.scenariosMenus = new ScenarioMenu[] { page };
		page.ProductID = ProductScenarioInformations.FLIGHT_SIMULATOR;
		MenuScene.Child(page.ScenarioPanelReference, "Title");
		MenuScene.Child(page.ScenarioPanelReference, "BoxInApp");
		page.buttonAirport = Labels(go, "Airport", "StartDescription", "EndDescription");
		page.buttonAircraft = Labels(go, "Aircraft", "AircraftDescription", "AircraftIcon", "FailureDescription", "FailureIcon");
		page.buttonMeteo = Labels(go, "Meteo", "Description", "icon");
		page.startsButtons = new[] { "TakeOff", "Land", "FastLand" }.Select(n => Labels(go, n, "lock")).ToArray();
		// TakeOff and Land call the page's start methods; FastLand has no click handler.
		page.startsButtons[0].GetComponent<UIButton>().onClick.Add(new EventDelegate(page, "startTakeOff"));
		page.startsButtons[1].GetComponent<UIButton>().onClick.Add(new EventDelegate(page, "startLand"));
		// Four colours, one per failure level.
		page.damageLevelColors = new[] { Color.green, Color.yellow, Color.red, Color.black };
		MenuViewMeteo meteo = Meteo();
		MenuMaster menu = MenuScene.Open("FlightSimulator", view, meteo);
		EngineLoop.Step(1.5f);

		Func<GameObject, string, string> text = (button, label) => button.transform.Find(label).GetComponent<UILabel>().text;
		MngAirport start = MngMain.getAirport(Master.CurrentAirport);
		// The start airport reads as bold name, then ident, city and country.
		Assert.Equal(string.Format("[b]{0}[/b]  {1}, {2}, {3}", start.Name, start.Ident, start.City, start.Country), text(page.buttonAirport, "StartDescription"));
		Assert.Contains("KLAS", text(page.buttonAirport, "EndDescription"));
		Assert.Equal(AircraftsData.Aircraft[AircraftsData.R340].Title, text(page.buttonAircraft, "AircraftDescription"));
		Assert.Equal(ChallengerWeatherCondition.GetFromSettings().getMeteoIcon(), page.buttonMeteo.transform.Find("icon").GetComponent<UISprite>().spriteName);
		Assert.Equal("info_scenariosimulator_locked", page.infoLabel.text);
		Assert.True(page.ScenarioPanelReference.transform.Find("BoxInApp").gameObject.activeSelf);
		// Unbought, every start button shows its lock at alpha 1 and a click creates no play box.
		Assert.All(page.startsButtons, b => Assert.Equal(1f, b.transform.Find("lock").GetComponent<UISprite>().alpha));
		page.startsButtons[0].SendMessage("OnClick");
		Assert.Null(Master.currentPlayBox);

		// Each click moves the failure level on by one and wraps after three: the labels end in 1,
		// 2, 3, 0 for i % 4 with i from 1 to 4.
		for (int i = 1; i <= 4; i++)
		{
			page.DamageLevelClick();
			Assert.Equal("FAILUREPROB" + i % 4, text(page.buttonAircraft, "FailureDescription"));
		}
		// A fifth click gives level 1 again, which is saved under
		// FlightSimulatorFailureProbability.
		page.DamageLevelClick();
		Assert.Equal(1, PlayerPrefs.GetInt("FlightSimulatorFailureProbability"));
		page.MeteoClick();
		EngineLoop.Step(1f);
		// Mode 0 is the real weather, shown as "REAL" back on the page.
		meteo.SldMode.value = 0f;
		meteo.Home();
		EngineLoop.Step(1.5f);
		Assert.Same(view, menu.ActiveMenuView);
		Assert.Equal("REAL", page.buttonMeteo.transform.Find("Description").GetComponent<UILabel>().text);

		// bought: a start button flies the saved plan, to its last airport
		Master.FlyPlan.SaveData();
		try
		{
			Support.Own("scenario5");
			// Disabling and enabling the page makes Unity call OnDisable and OnEnable again, so
			// the page reads its state with the product now owned.
			page.gameObject.SetActive(false);
			page.gameObject.SetActive(true);
			// Alpha is set to 0 first, so alpha 1 afterwards shows that starting the level raised
			// it.
			menu.Loading.GetComponent<UIPanel>().alpha = 0f;
			page.startsButtons[1].SendMessage("OnClick");
			// Land flies to the saved plan's last airport and keeps this page as the menu to
			// return to.
			Assert.Equal(FlightSimulator.FlightSimulatorType.Land, Master.currentPlayBox.flightSimulator.type);
			Assert.Equal("KLAS", Master.currentPlayBox.flightSimulator.airport.Ident);
			Assert.Equal("FlightSimulator", Master.ActiveMenu);
			Assert.True(menu.Loading.activeSelf);
			Assert.Equal(1f, menu.Loading.GetComponent<UIPanel>().alpha);
		}
		finally
		{
			Support.Own();
		}
		MenuScene.NoErrors();
	}
}
