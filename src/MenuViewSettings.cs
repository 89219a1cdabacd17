/*
 * Settings screen built from named panels. InitView hides each panel, reopens the one saved under
 * LastSettings, loads the sliders and name from saved values, and builds a summary of mission and
 * challenger results. Panel buttons set nextPanel and start the cross-fade, and CrossFadeMiddle
 * swaps the panels and saves the choice. Home writes audio, sensitivity, name, quality and
 * full-screen values back, reloading the main menu level when full-screen changed. The reset,
 * server, remote and keys sliders act as switches: they start at 0 and open their view only at
 * exactly 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MenuViewSettings : MenuView {

    public List<GameObject> Panels;
    public MenuCrossFade CrossFade;

    public GameObject Keys;

    public UISlider SldMaster;
    public UISlider SldRadio;
    public UISlider SldMusic;
    public UISlider SldMusicVolume;
    public UISlider SldReset;
    public UISlider SldRestore;
    public UISlider SldServer;
    public UISlider SldRemote;
    public UISlider SldKeys;
    public UISlider SldSensitivity;
    public UISlider SldQuality;
    public UILabel LblQuality;
    public UISlider SldFullScreen;
    public UIInput InpPilot;
    public UILabel Title;

    public UIButton BtnAchievements;
    public UIButton BtnLeaderboards;

    public UILabel LabelResultNames;
    public UILabel LabelResult;

    [HideInInspector]
    protected GameObject ActivePanel;
    /// <summary>
    /// Set by the panel buttons. It must hold a panel before CrossFadeMiddle runs, because that
    /// method shows it.
    /// </summary>
    private GameObject nextPanel;
    /// <summary>
    /// The DetailLevel value as it was when InitView ran, so Home can tell whether QualityChanged
    /// altered it.
    /// </summary>
    private string originalQuality;

    public override void InitView() {
        iAD.HideBannerIfNeeded();

        base.InitView();

        foreach (GameObject go in Panels) {
            go.SetActive(false);
        }

        // LINQ First throws InvalidOperationException when no panel matches the saved name. With
        // nothing saved, "Profile" is used.
        ActivePanel = Panels.First(a => a.name == PlayerPrefs.GetString("LastSettings","Profile"));
        Debug.Log("Active Panel:" + ActivePanel.name);
        ActivePanel.SetActive(true);

        if (Master.InputKeyboard) {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            // With keyboard input, the child object named like the active panel gets UI focus.
            UICamera.selectedObject = Master.FindInChildrens(transform,ActivePanel.name).gameObject;
        }
        Keys.SetActive(Master.InputKeyboard);

        // Each flag becomes a 0 or 1 slider value, and SaveAudioSettings reads back only an exact
        // 1 as on.
        SldMaster.value = BackgroundMusicManager.SoundOn ? 1 : 0;
        SldRadio.value = BackgroundMusicManager.AudioRadioEnabled ? 1 : 0;
        SldMusic.value = BackgroundMusicManager.MusicEnabled ? 1 : 0;
        SldMusicVolume.value = BackgroundMusicManager.MusicVolume;
        SldSensitivity.value = Master.Sensitivity;
        // The switch sliders return to 0 on each entry, so a push left over from before does not
        // reopen their view.
        SldServer.value = 0f;
        SldRemote.value = 0f;
        SldKeys.value = 0f;

        if(PlayerPrefs.GetString("ImmersiveMode","0").Equals("1")) {
            SldFullScreen.value = 1.0f;
        }
        else {
            SldFullScreen.value = 0f;
        }

        InpPilot.value = Master.Username;
        SldReset.value = 0f;
        SldRestore.value = 0f;

        originalQuality = PlayerPrefs.GetString("DetailLevel","Details Low");

        // A stored value outside these three leaves the slider where it was, while the label below
        // still shows the stored text.
        switch (originalQuality) {
        case "Details Low":
            SldQuality.value = 0f;
            break;
        case "Details Medium":
            SldQuality.value = .5f;
            break;
        case "Details Full":
            SldQuality.value = 1f;
            break;       
        }

        LblQuality.text = originalQuality;
        Title.text = string.Format("{0} {1}", Master.ProductName,Master.Version);

        string labelResult = string.Empty;

        int numberOfMissions = MissionSummary.getAllMissions().Count();
        int completedMissions = MissionSummary.getAllMissions().Where(a => a.success).Count();

        labelResult = string.Format("{0}/{1}",completedMissions,numberOfMissions);

        int numbersOfChallengers = ChallengerBase.getAllChallengers().Count();
        // A challenger counts here when its triedAlmostOne flag is set, and in the next line when
        // hasGold returns true.
        int completedChallengers = ChallengerBase.getAllChallengers().Where(a => a.triedAlmostOne).Count();
        int completedChallengersWithGold = ChallengerBase.getAllChallengers().Where(a => a.hasGold()).Count();
        int challengersStars = ChallengerBase.getSumOfStarsOf(ChallengerBase.getAllChallengers());

        labelResult += string.Format("\n{0}/{1}",completedChallengers,numbersOfChallengers);
        labelResult += string.Format("\n{0}/{1}",completedChallengersWithGold,numbersOfChallengers);
        // Each challenger can earn up to three stars, so 10 challengers show a total like "n/30".
        labelResult += string.Format("\n{0}/{1}",challengersStars,numbersOfChallengers*3);
        // One best-result line per challenger type, in this fixed order, followed by a blank line
        // and the FastLand best point.
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.HighPoint);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastSpeed);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.SoftLand);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Planing);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.ShorterLand);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastLand);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.FastTimeTakeOff);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.Airport2Airport);
        labelResult += "\n" + ChallengerBase.getBestOf(ChallengerBase.ChallengerType.StopHere);
        labelResult += "\n\n" + FastLand.getFormattedBestPoint();
    
        LabelResultNames.text = Localization.Get("stat_result") + "\n" +
            Localization.Get("airport2airport_stat") + "\n" +
            Localization.Get("stophere_stat") + "\n\n" +
            Localization.Get("FASTLAND");
        LabelResult.text = labelResult;
    }

    public void PilotNameChange(){
        string username = InpPilot.value;
        // Newlines, carriage returns and tabs are removed to keep the name on one line. The result
        // goes to both the input field and Master.Username.
        username = username.Replace("\n",string.Empty);
        username = username.Replace("\r",string.Empty);
        username = username.Replace("\t",string.Empty);
        InpPilot.value = Master.Username = username;
    }

    #region Buttons
    public void Home() {
        SaveAudioSettings();
        Master.Sensitivity = SldSensitivity.value;
        Master.Username  = InpPilot.value;

        // QualitySet.Init runs only when the stored detail level differs from the value read in
        // InitView.
        if (originalQuality != PlayerPrefs.GetString("DetailLevel","Details Low")) {
            QualitySet.Init(false);
        }

        string immersiveMode = (SldFullScreen.value == 1f) ? "1" : "0";

        // Only a change from the stored ImmersiveMode is applied, saved, and followed by a reload
        // of the main menu level. An unchanged state skips all three.
        if(!PlayerPrefs.GetString("ImmersiveMode","0").Equals(immersiveMode)) {
            if(SldFullScreen.value == 1f) {
                ImmersiveMode.AddCurrentActivity();
            }
            else {
                ImmersiveMode.Clear();
            }

            PlayerPrefs.SetString("ImmersiveMode",immersiveMode);
            Application.LoadLevel(Master.MainMenuLevelName);
        }

        MenuMaster.instance.LoadView("Home");
    }

    public void QualityChanged() {
        // Maps the slider to 0–2 and saves the level at once. For example, 0.3 × 2 = 0.6 rounds to
        // 1, which gives "Details Medium". Home later decides whether to apply it.
        switch (Mathf.RoundToInt(SldQuality.value * 2f)) {
            case 0:
                PlayerPrefs.SetString("DetailLevel","Details Low");
                break;
            case 1:
                PlayerPrefs.SetString("DetailLevel","Details Medium");
                break;
            case 2:
                PlayerPrefs.SetString("DetailLevel","Details Full");
                break;       
        }

        LblQuality.text = PlayerPrefs.GetString("DetailLevel","Details Low");
    }

    public void System() {
        nextPanel = Panels.First(a => a.name == "System");
        CrossFade.CrossFade();        
    }

    public void Profile() {
        nextPanel = Panels.First(a => a.name == "Profile");
        CrossFade.CrossFade();        
    }
    public void Achievements() {
        // AMAZON uses Unity's Social API and GOOGLE uses PlayGameServices; any other market does
        // nothing. When the user is not signed in, a tap only starts sign-in, and a second tap
        // opens the UI.
        if(Master.Market == eMarket.AMAZON) {
            if(Social.localUser.authenticated) { 
                Social.ShowAchievementsUI(); 
            }
            else {
                Social.localUser.Authenticate(null);
            }
        }
        else if(Master.Market == eMarket.GOOGLE) {
            if(PlayGameServices.isSignedIn()) { 
                PlayGameServices.showAchievements(); 
            }
            else {
                PlayGameServices.authenticate();
            }
        }
    }
    public void Leaderboards() {
        // Same market and sign-in branching as Achievements, but it opens the leaderboards.
        if(Master.Market == eMarket.AMAZON) {
            if(Social.localUser.authenticated) { 
                Social.ShowLeaderboardUI(); 
            }
            else {
                Social.localUser.Authenticate(null);
            }
        }
        else if(Master.Market == eMarket.GOOGLE) {
            if(PlayGameServices.isSignedIn()) { 
                PlayGameServices.showLeaderboards(); 
            }
            else {
                PlayGameServices.authenticate();
            }
        }
    }

    public void Controls() {
        nextPanel = Panels.First(a => a.name == "Controls");
        CrossFade.CrossFade();        
    }
    public void Audio() {
        nextPanel = Panels.First(a => a.name == "Audio");
        CrossFade.CrossFade();        
    }
    public void Info() {
        nextPanel = Panels.First(a => a.name == "Info");
        CrossFade.CrossFade();        
    }

    private void CrossFadeMiddle() {
        if (ActivePanel != null) {
            ActivePanel.SetActive(false);
        }

        ActivePanel = nextPanel;
        ActivePanel.SetActive(true);

        // Saved so the next InitView reopens this panel.
        PlayerPrefs.SetString("LastSettings",ActivePanel.name);
    }

    public void SaveAudioSettings() {
        // Only an exact 1 counts as on. The music volume copies the slider value directly.
        BackgroundMusicManager.SoundOn = SldMaster.value == 1;
        BackgroundMusicManager.MusicEnabled = SldMusic.value == 1;
        BackgroundMusicManager.MusicVolume = SldMusicVolume.value;
        BackgroundMusicManager.AudioRadioEnabled = SldRadio.value == 1;
        // The radio flag is also stored as "1" when enabled, otherwise as an empty string.
        PlayerPrefs.SetString("AudioRadioEnabled", BackgroundMusicManager.AudioRadioEnabled ? "1" : string.Empty);
    }

    public void Reset() {
        // The view opens only at exactly 1. Any smaller value does nothing, and InitView resets
        // the slider to 0.
        if (SldReset.value == 1f) {
            MenuMaster.instance.LoadView("Reset");
        }
    }

    public void Server() {
        if (SldServer.value == 1f) {
            MenuMaster.instance.LoadView("Server");
        }
    }

    public void Restore() {
        StoreManager.instance.Restore();
    }

    public void FullScreen() {
        
    }

    public void Remote() {
        if (SldRemote.value == 1f) {
            MenuMaster.instance.LoadView("Remote");
        }
    }

    public void SetupKeys() {
        if (SldKeys.value == 1f) {
            MenuMaster.instance.LoadView("Keys");
        }
    }

    public void Rate() {
        // Opens the store page held in Master.MarketUrl.
        Application.OpenURL(Master.MarketUrl);
    }

    public void Web() {
        Application.OpenURL("http://www.cyvavan.com");
    }

    public void Video() {
        Application.OpenURL("http://www.youtube.com/user/CYVAVAN/videos");
    }

    public void Facebook() {
        Application.OpenURL("http://www.facebook.com/Cyvavan");
    }
    #endregion
}
