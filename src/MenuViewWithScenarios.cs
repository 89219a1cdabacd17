/*
 * Menu view holding the scenario panels; each ScenarioMenu finds it two transform levels up, and
 * InitView refreshes every panel's purchase state before the base setup.
 */
using UnityEngine;

public class MenuViewWithScenarios : MenuView
{
    public ScenarioMenu[] scenariosMenus;

    public UIButtonKeysE btnHome;
    public UIButtonKeysE btnNext;
    public UIButtonKeysE btnPrev;

    public void Home()
    {
        MenuMaster.instance.LoadView("Home");
    }

    public override void InitView() 
    {
        foreach(var scenario in scenariosMenus) 
            scenario.refreshPurchaseState();

        base.InitView();
    }
}
