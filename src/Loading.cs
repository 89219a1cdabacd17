/*
 * Drives the panel between choosing a flight and loading its scene. StartLoading re-enables the
 * buttons, saves a blurred backdrop, fills the start panel from Master.currentPlayBox and hides
 * the menu view underneath; a flight simulator box skips straight to loading. Play fades the
 * loading text in and the start panel out, then loads Master.SelectedSceneName, while close fades
 * both panels out and restores the menu. The fast-land level lives in the fastland_selectedlevel
 * preference.
 */
using System.Collections;
using UnityEngine;

public class Loading : MonoBehaviour
{
    public StartPanelManager startPanelManager;
    public GameObject FirstControlFocus;
    public UIButton backButton;
    public UIButton startButton;
    public UIWidget LoadingText;
    public Transform FastLandSelectionGroup;
    public UILabel FastLandLabel;

    public void StartLoading()
    {
        // close and the play coroutines disable these, so a reused panel needs them switched back
        // on.
        startButton.isEnabled = true;
        backButton.isEnabled = true;

        if (FirstControlFocus != null && Master.InputKeyboard)
        {
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = FirstControlFocus;
        }

        // Without a blur component among the children, Master.LoadingTexture keeps its previous
        // value.
        ScreenBlurBase blur = transform.GetComponentInChildren<ScreenBlurBase>();
        if (blur != null)
            Master.LoadingTexture = blur.GetBlurredTexture();

        if(Master.currentPlayBox.isFlightSimulator)
        {
            showMenuUnder(false);
            startPanelManager.gameObject.SetActive(true);
            StartCoroutine(StartPlayImmediate());
        }
        else
        {
            startPanelManager.gameObject.SetActive(true);
            startPanelManager.SendMessage("StartFade", SendMessageOptions.DontRequireReceiver);
            if (Master.currentPlayBox.isMission)
            {
                startPanelManager.initFromMission(Master.currentPlayBox.levelTitle,Master.currentPlayBox.mission,true);
            }
            else if (Master.currentPlayBox.isChallenge)
            {
                startPanelManager.initFromChallenger(Master.currentPlayBox.levelTitle,Master.currentPlayBox.challenge,true);
            }
            else if(Master.currentPlayBox.isFastLand)
            {
                // The saved level, 0 if never stored, serves as both child index and damage level,
                // so it must be a valid child index of the selection group.
                int selectedLevel = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
                startPanelManager.initFromFastLand(Master.currentPlayBox.fastland,true);
                FastLandSelectionGroup.GetChild(selectedLevel).GetComponent<UIToggle>().value = true;
                Master.currentPlayBox.fastland.DamageLevel = selectedLevel;

                if (Master.LiteVersion)
                    FastLandLabel.text = Localization.Get("fastland_promo");
                else
                    FastLandLabel.text = Localization.Get("fastland_promo_pro");

                // Up or down from the start button goes to the sixth toggle and from the back
                // button to the first, so the group needs at least six children.
                startButton.GetComponent<UIButtonKeysE>().selectOnDown = startButton.GetComponent<UIButtonKeysE>().selectOnUp = FastLandSelectionGroup.GetChild(5).GetComponent<UIButtonKeysE>();
                backButton.GetComponent<UIButtonKeysE>().selectOnDown = backButton.GetComponent<UIButtonKeysE>().selectOnUp = FastLandSelectionGroup.GetChild(0).GetComponent<UIButtonKeysE>();
            }
            showMenuUnder(false);
        }
    }

    void showMenuUnder(bool show)
    {
        MenuMaster.instance.ActiveMenuView.gameObject.SetActive(show);
        if (MenuMaster.instance.ActiveMenuView.Main != null)
            MenuMaster.instance.ActiveMenuView.Main.SetActive(show);
    }

    public void close()
    {
        // Disabled first so no second tap lands during the fade; for fast land the Home view load
        // starts while the panel fades.
        backButton.isEnabled = false;
        startButton.isEnabled = false;
        StartCoroutine(hide());
        if(Master.currentPlayBox.isFastLand)
            MenuMaster.instance.LoadView("Home");
    }

    IEnumerator hide()
    {
        float time = Time.realtimeSinceStartup;
        float basePos = 0f;
        while (basePos < 1f)
        {
            // Progress covers 0.25 s of real time, so it runs even at time scale 0; after 0.125 s
            // both panels sit at alpha 0.5.
            basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / 0.25f);
            GetComponent<UIPanel>().alpha = 1f - basePos;
            startPanelManager.transform.GetComponent<UIPanel>().alpha = 1f - basePos;
            yield return new WaitForSeconds(0.0333333351f);
        }

        showMenuUnder(true);
        startPanelManager.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void FadeIn()
    {
        // Needed after hide, which leaves this panel at alpha 0.
        GetComponent<UIPanel>().alpha = 1f;
    }

    public void Play()
    {
        StartCoroutine(StartPlay());
    }

    IEnumerator StartPlay()
    {
        backButton.isEnabled = false;
        startButton.isEnabled = false;

        float time = Time.realtimeSinceStartup;
        float basePos = 0f;
        LoadingText.color = new Color(1f, 1f, 1f, 0);
        LoadingText.gameObject.SetActive(true);
        while (basePos < 1f)
        {
            basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / 0.25f);
            LoadingText.color = new Color(1f, 1f, 1f, basePos);
            startPanelManager.transform.GetComponent<UIPanel>().alpha = 1f - basePos;
            yield return new WaitForSeconds(0.0333333351f);
        }
        // Calibration and the scene load wait until the start panel has fully faded.
        startPanelManager.gameObject.SetActive(false);

        InputManager.ActiveInputManager.SetCalibration();

        MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
    }

    IEnumerator StartPlayImmediate()
    {
        backButton.isEnabled = false;
        startButton.isEnabled = false;

        // Like StartPlay, but the start panel is left as it is.
        float time = Time.realtimeSinceStartup;
        float basePos = 0f;
        LoadingText.color = new Color(1f, 1f, 1f, 0);
        LoadingText.gameObject.SetActive(true);
        while (basePos < 1f)
        {
            basePos = Mathf.Clamp01((Time.realtimeSinceStartup - time) / 0.25f);
            LoadingText.color = new Color(1f, 1f, 1f, basePos);
            yield return new WaitForSeconds(0.0333333351f);
        }

        InputManager.ActiveInputManager.SetCalibration();

        MenuMaster.PlaySceneLevel(Master.SelectedSceneName);
    }

    public void FastLandLevelChangeLevel()
    {
        // Events for an unchecked toggle are ignored, so only the newly selected level is stored.
        if (!UIToggle.current.isChecked)
            return;
        // The sixth character of the toggle's name is the level: a '3' there selects level 3, and
        // a non-digit makes int.Parse throw.
        int selectedLevel = int.Parse(UIToggle.current.gameObject.name.Substring(5, 1));
        PlayerPrefs.SetInt("fastland_selectedlevel", selectedLevel);
        Debug.Log("Selected:" + selectedLevel);
        Master.currentPlayBox.fastland.DamageLevel = selectedLevel;
    }
}
