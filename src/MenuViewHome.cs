/*
 * Main menu view: Awake wires the Android button layout and focus chain, and InitView fills the
 * pilot name, flight time and rank sprites from saved stats. The public handlers switch MenuMaster
 * views. FastLand needs three successful missions and starts play by setting Master state and
 * fading in the loading panel. Escape opens the Exit view.
 */
using UnityEngine;
using System;
using System.Linq;


public class MenuViewHome : MenuView {
	
	public UILabel LblPilotName;
	public UILabel LblFlightHour;	
	
	public UISprite grado;
	public UISprite star;
	
	public UILabelWriter gradoLabel;
	
	public Transform iPhoneButton;
	public Transform androidButton;

	public GameObject iPhoneFirstController;
	public GameObject androidFirstController;


	public UIButtonKeysE PrevButton;
	public UIButtonKeysE NextButton;
	public UIButtonKeysE AppleCampaingButton;
	public UIButtonKeysE AppleStatButton;
	public UIButtonKeysE AndroidCampaingButton;
	public UIButtonKeysE AndroidStatButton;
	
	/// <summary>
	/// Only the Android button is shown, and Prev/Next are linked down to the Android stat and
	/// campaign buttons and back up for key navigation.
	/// </summary>
	void Awake()
	{
		iPhoneButton.gameObject.SetActive(false);
		androidButton.gameObject.SetActive(true);
		
		FirstControlFocus = androidFirstController;		
		PrevButton.selectOnDown = AndroidStatButton;
		AndroidStatButton.selectOnUp = PrevButton;
		
		NextButton.selectOnDown = AndroidCampaingButton;
		AndroidCampaingButton.selectOnUp = NextButton;
	}
	
	public override void InitView() {
		iAD.LoadBannerIfNeeded ();
		
		base.InitView();
		
		LblPilotName.text = Master.Username;
		// Saved flight time is in seconds; for example, 7530 gives Fh 2 and Fmin (7530 - 7200) /
		// 60 = 5, shown as 02:05.
		int Ftime = (int)PlayerPrefs.GetFloat("flighttime",0);
		int Fh = Ftime / 60 / 60;
		int Fmin = (Ftime - (Fh * 3600)) / 60;
		LblFlightHour.text = string.Format(Master.AppCulture, "{0:00}:{1:00}", Fh, Fmin);
		
		
		UserStat stat = Master.getUserStat();
			
		gradoLabel.setText(stat.title,true);	
		
		// The rank sprite comes from completed scenarios and the star sprite from stars acquired;
		// the star is hidden when there are none.
		grado.spriteName = string.Format("grado_{0}_0",stat.scenariosCompleted);
		
		star.gameObject.SetActive(stat.starsAcquired > 0);
		
		if (stat.starsAcquired > 0)
		{
			star.spriteName = string.Format ("grado_0_{0}",stat.starsAcquired);
		}
	}  
	
	public void FastLand() {
		
		// Fewer than three successful missions in list 0 send the player to an advice view instead
		// of starting a fast landing.
		int count = MissionSummary.getMissions(0).Where(a=> {return a.success == true;}).Count();
		if (count < 3) {
			Debug.Log("Fast Land - Consiglio");
			MenuMaster.instance.LoadView("ConsiglioAtterraOra");
			return;
		} else {
			// The fast-land index saved by MenuViewNext picks the play box, and the loading panel
			// is then shown and sent FadeIn.
			int selectedFastLandIndex = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
			
			Master.currentPlayBox = PlayBox.GetFastLand(selectedFastLandIndex);
			
			Master.AutoStartNext = false;
			
			
			Master.SelectedSceneName = "level1";
			Master.ActiveMenu = "Home";
			
			MenuMaster.instance.Loading.SetActive(true);
			MenuMaster.instance.Loading.SendMessage("FadeIn");
		}		
	}
	
	public void Campaign() {
		MenuMaster.instance.LoadView("Campaign");
	}
	
	public  void FlightSimulator() {
		
		MenuMaster.instance.LoadView("FlightSimulator");
		
	}
	
	public void Settings() {
		// Settings and Stats open the same view and differ only in the LastSettings value stored
		// before opening it.
		PlayerPrefs.SetString("LastSettings", "Controls");
		MenuMaster.instance.LoadView("Settings");
	}
	
	public void Stats() {
		PlayerPrefs.SetString("LastSettings", "Profile");
		MenuMaster.instance.LoadView("Settings");
	}
	
	public  void Moregames() {
		
		if (Master.LiteVersion)
		{
		
			// The current view name is stored as the source menu, so the opened view's Back can
			// return here.
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = 0;
			MenuMaster.instance.LoadView("ShopAndMore");
		}
		else
		{
			MenuViewMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewMore.ProductID = 0;
			MenuMaster.instance.LoadView("More");
		}
	}
	
	public void Aircraft() {
		MenuViewAircraft.fromFreeFlight = false;
			MenuMaster.instance.LoadView("Aircraft");
	}
	
	public void AircraftViewOrBy() {
		// A purchased aircraft opens its view. An unpurchased one opens the shop for its product
		// only in the lite version; otherwise nothing happens.
		if (AircraftsData.isAircraftPurchased(Master.ShowedAircraft))
		{
			MenuViewAircraft.fromFreeFlight = false;
			MenuMaster.instance.LoadView("Aircraft");
		}
		else if (Master.LiteVersion)			
		{
			MenuViewShopAndMore.SourceMenu = MenuMaster.instance.ActiveMenuView.name;
			MenuViewShopAndMore.ProductID = AircraftsData.Aircraft[Master.ShowedAircraft].productId; 
			MenuMaster.instance.LoadView("ShopAndMore");
		}
	}
	
	public  void Home() {
		MenuMaster.instance.LoadView("Home");
	}
		
	
	void Update() 
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			MenuMaster.instance.LoadView("Exit");
		}
	}
	
	public  void Quit() {
		MenuMaster.instance.LoadView("ConfermaUscita");
	}
}
