/*
 * Menu view with two actions: one sets the FirstFlight campaign scenario and opens Campaign, the
 * other builds a fast-land play box from the saved level and shows the Loading panel, with Home as
 * the menu reopened later.
 */
using UnityEngine;

public class MenuViewConsiglioAtterraOra : MenuView
{
    public void Addestramento()
    {
        Master.CampaignScenario = "FirstFlight";
        MenuMaster.instance.LoadView("Campaign");
    }

    public void StartFastLand()
    {
        int selectedLevel = PlayerPrefs.GetInt("fastland_selectedlevel", 0);
        Master.currentPlayBox = PlayBox.GetFastLand(selectedLevel);
        Master.AutoStartNext = false;
        Master.SelectedSceneName = "level1";
        Master.ActiveMenu = "Home";
        MenuMaster.instance.Loading.SetActive(true);
        MenuMaster.instance.Loading.SendMessage("FadeIn");
    }
}
