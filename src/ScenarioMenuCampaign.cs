/*
 * Campaign scenario panel with tabs: with thisScenarioHasMissions, tab 0 lists missions and each
 * later tab lists six challengers; otherwise every tab lists six challengers. selectTab stores the
 * tab and works out the lock state and the first challenger index, then either builds the buttons
 * at once or leaves the fade to the base Update. OnEnable restores the saved tab and can
 * auto-start the next play box when the result screen asked for it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScenarioMenuCampaign : ScenarioMenu
{
    public UIWidget[] tabs;
    private UIWidget[] tabsOns;

    public GameObject[] Buttons;
    private PlayBoxManager[] playboxs;

    public bool thisScenarioHasMissions = true;

    private bool isMission;
    private int baseChallenger, missionSuccessCount;
    private int currentTabSelected = -1;

    protected override void Awake()
    {
        tabsOns = new UIWidget[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
            tabsOns[i] = tabs[i].transform.Find("tabOn").GetComponent<UIWidget>();

        playboxs = new PlayBoxManager[Buttons.Length];
        for (int i = 0; i < Buttons.Length; i++)
            playboxs[i] = Buttons[i].GetComponent<PlayBoxManager>();

        base.Awake();
    }

    private int Level
    {
        get { return ProductScenarioInformations.getProductInformations()[ProductID].scenarioIndex; }
    }

    void OnEnable()
    {
        missionSuccessCount = MissionSummary.getMissions(Level).Where(a => a.success == true).Count();

        // The saved tab is clamped to 0..5 and shown without animation.
        selectTab(Mathf.Clamp(PlayerPrefs.GetInt(ScenarioID + "_tabSelected", 0), 0, 5), true);
        // The controller navigation links to the first and last tabs and to Buttons[3], so at
        // least four buttons are expected.
        menuViewWithScenarios.btnNext.selectOnDown = tabs[tabs.Length - 1].GetComponent<UIButtonKeys>();
        menuViewWithScenarios.btnPrev.selectOnDown = tabs[0].GetComponent<UIButtonKeys>();
        menuViewWithScenarios.btnHome.selectOnUp = Buttons[3].GetComponent<UIButtonKeys>();
    }

    void OnDisable()
    {
        StopCoroutine("animateText");
        infoLabel.text = string.Empty;
    }

    public void selectTab(int tab, bool withoutAnimation = false)
    {
        currentTabSelected = tab;
        PlayerPrefs.SetInt(ScenarioID + "_tabSelected", tab);

        for (int i = 0; i < tabs.Length; i++)
        {
            tabs[i].GetComponent<UIButton>().isEnabled = i != tab;
            tabsOns[i].gameObject.SetActive(i == tab);
        }

        isMission = thisScenarioHasMissions && tab == 0;

        // Maps the tab to its first challenger index: with missions, tab 1 starts at 0 and tab 3
        // at 12; without missions, tab 1 starts at 6.
        baseChallenger = tab * 6;

        if (thisScenarioHasMissions && tab != 0)
            baseChallenger -= 6;

        levelLocked = isLevelLocked();

        if (withoutAnimation)
        {
            updateInfoText();

            StopCoroutine("animateText");
            initInterface();
            ButtonsPanel.alpha = 1;

            // initInterface ran just above, so the lock flags checked here belong to the restored
            // tab. The flag is cleared when no auto-start happens, so it cannot fire later.
            if (Master.AutoStartNext && !playboxs[Master.currentPlayBox.nextButtonIndex].locked)
                StartCoroutine(AutoStart());
            else
                Master.AutoStartNext = false;
        }
        else
        {
            animationState = AnimationState.Out;
            startTime = Time.time;
        }
    }

    IEnumerator AutoStart() 
    {
        yield return new WaitForSeconds(0.25f);

        Master.currentPlayBox = playboxs[Master.currentPlayBox.nextButtonIndex].playBox;
        Master.AutoStartNext = false;

        Master.SelectedSceneName = "level1";
        Master.ActiveMenu = "Campaign";
        MenuMaster.instance.Loading.SetActive(true);
        MenuMaster.instance.Loading.SendMessage("FadeIn");
    }
     
    protected override bool isLevelLocked()
    {
        if (!purchased())
            return true;

        if (Master.UnlockAll)
            return false;

        if (!isMission)
        {
            if (baseChallenger == 0)
            {
                if (thisScenarioHasMissions && missionSuccessCount < 3)
                    return true;
            }
            else
            {
                var previousChallengers = ChallengerBase.getChallengers(Level).Where(a => a.index >= baseChallenger - 6 && a.index < baseChallenger);
                int total = ChallengerBase.getSumOfStarsOf(previousChallengers);
                
                if (total < 6)
                    return true;
            }
        }

        return false;
    }
    
    protected override string getInfoText()
    {
        string label = "info_";
		
        // Builds the key from purchase, tab and stars; e.g. a missions scenario on tab 2, unlocked
        // with 18 stars, gives "info_challenge2_all", while fewer than 6 stars gives "_base".
        if (!purchased()) 
		{
			label += "locked";
		}
        else if (isMission)
        {
            label += "mission";

            if (missionSuccessCount == 6)
                label += "_completed";
        }
        else
        {
			if (thisScenarioHasMissions)
				label += "challenge" + currentTabSelected;
			else
				label += "challenge" + (currentTabSelected + 1); // Operação para renomear os textos sem ter que encostar no CSV.

            if (levelLocked)
            {
                label += "_locked";
            }
            else
            {
                var tabChallengers = ChallengerBase.getChallengers(Level).Where(a => a.index >= baseChallenger && a.index < baseChallenger + 6);
                int total = ChallengerBase.getSumOfStarsOf(tabChallengers);
                
                if (total < 6)
                    label += "_base";
                else if (total == 18)
                    label += "_all";
                else
                    label += "_medium";
            }
        }
        
        if (label.Equals("info_challenge1_locked"))
            label = "info_challenge1_locked_new";

        return Localization.Get(label);
    }

    protected override int getInfoTextMessageId()
    {
        return currentTabSelected;
    }

    protected override bool canContinueWriteInfoText(int messageId)
    {
        return messageId == currentTabSelected;
    }

    protected override void initInterface()
    {
        for (int i = 0; i < Buttons.Length; i++)
        {
            // The lock is computed before the new play box is assigned, but playboxs[i - 1] was
            // already updated in this pass; isMission comes first so that .mission is only read
            // for missions.
            playboxs[i].locked = levelLocked || (isMission && i > 0 && !playboxs[i - 1].playBox.mission.success && !Master.UnlockAll);

            if (isMission)
                playboxs[i].playBox = PlayBox.GetMission(Level, i);
            else
                playboxs[i].playBox = PlayBox.GetChallenger(Level, baseChallenger + i);

            playboxs[i].BuildFromData();
        }
    }

    /// <summary>
    /// These are parameterless wrappers for UI events, mapping buttons 1..5 to tab indexes 0..4.
    /// </summary>
    public void SelectTab1() { selectTab(0); }
    public void SelectTab2() { selectTab(1); }
    public void SelectTab3() { selectTab(2); }
    public void SelectTab4() { selectTab(3); }
    public void SelectTab5() { selectTab(4); }
}
