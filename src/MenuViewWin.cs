/*
 * Result screen shown after a finished play, plus a smaller remote-session variant.
 * MenuViewWin.InitView reads Master.currentPlayBox, turns on exactly one of the mission, challenge
 * or fast-land panels and fills it, then calls loadDataForNextPlay and enables Next from
 * hasNextLevel. Next either loads the NextLevel view or leaves values in Master and PlayerPrefs
 * for the campaign menu to pick up on the main menu scene. MenuViewWinRemote only swaps its
 * background and routes Home and Replay through NetworkManager.
 */
using UnityEngine;
using System.Linq;

public class MenuViewWin : MenuView
{
    public UIButton nextButton;

    public GameObject MissionResult;
    public GameObject ChallengeResult;
    public GameObject FastLandResult;

    public MenuMapManager menuMissionMapManager;
    public MenuMapManager menuFastLandMapManager;

    public MenuWeatherManager missionWeatherManager;
    public MenuWeatherManager fastlandWeatherManager;

    public ChallengerResultManager challengerResultManager;
    public UILabelWriter challengerTitle;
    public UILabelWriter challengerResultDesc;
    public UILabelWriter challengerResult;

    public UILabelWriter totalStars;

    public UILabel missionTitle;

    public FastLandResultManager fastLandResultManager; 	


    public override void InitView()
    {
        base.InitView();

        // Time scale goes back to 1 so that the delayed Invoke below, which runs on scaled time,
        // can fire even if play ended with time stopped.
        Time.timeScale = 1;

        if (Master.currentPlayBox.isMission)
            initFromMission(Master.currentPlayBox.levelTitle, Master.currentPlayBox.mission, false);
        else if (Master.currentPlayBox.isChallenge)
            initFromChallenger(Master.currentPlayBox.challenge, false);
        else if (Master.currentPlayBox.isFastLand)
            initFromFastLand(Master.currentPlayBox.levelTitle, Master.currentPlayBox.fastland, false);

        // hasNextLevel is read only after this call, and the panels above have already been filled
        // from the play box.
        Master.currentPlayBox.loadDataForNextPlay();
        nextButton.isEnabled = Master.currentPlayBox.hasNextLevel;
        iAD.LoadBannerIfNeeded();
        // The method is found by its name string, so renaming LoadIntertitial breaks this call
        // without a compile error.
        Invoke("LoadIntertitial", 2f);
    }

    private void LoadIntertitial()
    {
        iAD.LoadInterstitialIfNeeded();
    }

    public string getNewThrophyString(string forWhat)
    {
        UserStat stat = Master.newThrophy();
        if (stat != null)
            return string.Format(Localization.Get(forWhat + "_result_newtrophy"), stat.title);
        return string.Empty;
    }

    public void initFromChallenger(ChallengerBase challenger, bool animated)
    {
        ChallengeResult.SetActive(true);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(false);

        // The description key uses the challenger's medal checks with no argument, while the title
        // key below tests targets.lastPlay; both are then suffixed by the record comparison.
        string secondLabel = "challenge_result_";
        if (challenger.hasGold())
            secondLabel += "gold";
        else if (challenger.hasSilver())
            secondLabel += "silver";
        else if (challenger.hasBronze())
            secondLabel += "bronze";
        else
            secondLabel += "fail";

        string firstLabel = "challenge_result_";
        if (challenger.hasGold(challenger.targets.lastPlay))
            firstLabel += "gold_title"; 
        else if (challenger.hasSilver(challenger.targets.lastPlay))
            firstLabel += "silver_title"; 
        else if (challenger.hasBronze(challenger.targets.lastPlay))
            firstLabel += "bronze_title"; 
        else
            firstLabel += "fail_title"; 

        // A lastRecord of -1 means there is no earlier record and gives "_first"; a negative
        // compareValue(lastRecord, userRecord) counts as a new record and marks both keys. E.g.
        // silver on a last play that sets a record gives the title key
        // "challenge_result_silver_title_newrecord".
        if (challenger.targets.lastRecord == -1)
            secondLabel += "_first";
        else if (challenger.compareValue(challenger.targets.lastRecord, challenger.targets.userRecord) < 0)
        {
            secondLabel += "_newrecord";
            firstLabel += "_newrecord";
        }
        else
            secondLabel += "_norecord";

        challengerTitle.setText(Master.currentPlayBox.TitleAndNumber, animated);

        challengerResult.setText(challenger.formatValue(challenger.targets.lastPlay) + "\n" + Localization.Get(firstLabel), animated);

        challengerResultDesc.setText(Localization.Get(secondLabel) + getNewThrophyString("challenge"), true);

        challengerResultManager.initFromChallenger(challenger, true);

        // The denominator counts three stars per challenger, so six challengers display as e.g.
        // "10/18"; the local totalStars hides the field, hence this.totalStars below.
        System.Collections.Generic.List<ChallengerBase> challengers = ChallengerBase.getChallengers(Master.currentPlayBox.level);
        int totalStars = ChallengerBase.getSumOfStarsOf(challengers);

        this.totalStars.setText(string.Format("{0}/{1}", totalStars, challengers.Count() * 3), animated);
    }

    public void initFromMission(string scenario, MissionSummary mission, bool animated)
    {
        menuMissionMapManager.initFromAirport(scenario, mission.airport, animated);

        ChallengeResult.SetActive(false);
        MissionResult.SetActive(true);
        FastLandResult.SetActive(false);
        missionTitle.text = Localization.Get("mission_result_success") + getNewThrophyString("mission");

        missionWeatherManager.initFromMission(mission, animated);
    }

    public void initFromFastLand(string scenario, FastLand fastLand, bool animated)
    {
        menuFastLandMapManager.initFromAirport(scenario, fastLand.airport, animated);

        ChallengeResult.SetActive(false);
        MissionResult.SetActive(false);
        FastLandResult.SetActive(true);

        fastlandWeatherManager.initFromFastLand(fastLand, animated);
        fastLandResultManager.InitForSuccessLanding();
    }

    public void Home()
    {
        Time.timeScale = 1;
        MenuMaster.PlaySceneLevel(Master.MainMenuLevelName);
    }

    public void Restart()
    {
        InputManager.ActiveInputManager.SetCalibration();
        Time.timeScale = 1;
        MenuMaster.PlaySceneLevel(Application.loadedLevelName);
    }

    public void Next()
    {
        if (Master.currentPlayBox.goToMenu)
        {
            Master.ActiveMenu = "Campaign";
            Master.CampaignScenario = Master.currentPlayBox.nextScenarioID;
            // The tab index is stored under the key that ScenarioMenuCampaign reads on enable, and
            // AutoStartNext makes that panel start the next play box.
            PlayerPrefs.SetInt(Master.CampaignScenario + "_tabSelected", Master.currentPlayBox.nextTabIndex);

            Master.AutoStartNext = true;

            Home();
        }
        else 
            MenuMaster.instance.LoadView("NextLevel");
    }

    public void Replay() 
    {
        MenuMaster.instance.LoadView("Replay");
    }
}

public class MenuViewWinRemote : MenuView
{
    public UITexture Background;

    public override void InitView()
    {
        base.InitView();
        Background.mainTexture = Master.LoadingTexture; 
    }

    public void Home()
    {
        NetworkManager.ActiveNetworkManager.LoadNetworkMenuServer();
        Master.ActiveMenu = string.Empty;

        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();

        Application.LoadLevel("menu");
    }

    public void Restart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Replay() 
    {
        NetworkManager.ActiveNetworkManager.LoadReplayServer();
    }
}
