/*
 * Builds the key-binding screen once. For each entry in keyCodes it clones keyReference into grid,
 * tells the row which preference key it edits, and labels it with the localized name or the
 * matching keyNames entry. It also links the rows, back and reset into a vertical ring for
 * keyboard navigation. Reset reloads the bindings and makes every row refresh its shown key.
 */
using System;
using UnityEngine;

public class MenuViewKeys : MenuView
{
    public UIGrid grid;
    public GameObject keyReference;
    public UIButtonKeysE backButton;
    public UIButtonKeysE resetButton;

    bool initList = false;
    /// <summary>
    /// keyCodes and keyNames are parallel: entry i of each describes the same row. Both hold 41
    /// entries and must be edited together in the same order.
    /// </summary>
    string[] keyCodes = new string[] {
        "KeyThrottleUp",
        "KeyThrottleDown",
        "KeyThrottleUp2",
        "KeyThrottleDown2",
        "KeyThrottleUp3",
        "KeyThrottleDown3",
        "KeyThrottleUp4",
        "KeyThrottleDown4",
        "KeyFlapsUp",
        "KeyFlapsDown",
        "KeyGear",
        "KeyGearFront",
        "KeyGearBack",
        "KeyGearLeft",
        "KeyGearRight",
        "KeyBrake",
        "KeyRudderLeft",
        "KeyRudderRight",
        "KeyEngineSwitch1",
        "KeyEngineSwitch2",
        "KeyEngineSwitch3",
        "KeyEngineSwitch4",
        "KeyEngineStart1",
        "KeyEngineStart2",
        "KeyEngineStart3",
        "KeyEngineStart4",
        "KeyEngineFire1",
        "KeyEngineFire2",
        "KeyEngineFire3",
        "KeyEngineFire4",
        "KeyFuelMoveL",
        "KeyFuelMoveR",
        "KeyFuelJetL",
        "KeyFuelJetR",
        "KeyAPU",
		"KeyASM",
		"KeyAntiIce",
        "KeyAutoPilot",
        "KeyILSRunway",
        "KeyTimeUp",
        "KeyTimeDown"
        

        };

    string[] keyNames = new string[]{
        "THROTTLE UP",
        "THROTTLE DOWN",
        "THROTTLE UP ENG.2",
        "THROTTLE DOWN ENG.2",
        "THROTTLE UP ENG.3",
        "THROTTLE DOWN ENG.3",
        "THROTTLE UP ENG.4",
        "THROTTLE DOWN ENG.4",
        "FLAPS UP",
        "FLAPS DOWN",
        "LAND. GEAR",
        "LAND. GEAR LOCK FRONT",
        "LAND. GEAR LOCK BACK",
        "LAND. GEAR LOCK LEFT",
        "LAND. GEAR LOCK RIGHT",
        "BRAKE",
        "RUDDER LEFT",
        "RUDDER RUGHT",
        "ENGINE 1 SWITCH",
        "ENGINE 2 SWITCH",
        "ENGINE 3 SWITCH",
        "ENGINE 4 SWITCH",
        "ENGINE 1 START",
        "ENGINE 2 START",
        "ENGINE 3 START",
        "ENGINE 4 START",
        "ENGINE 1 FIRE",
        "ENGINE 2 FIRE",
        "ENGINE 3 FIRE",
        "ENGINE 4 FIRE",
        "FUEL MOVE LEFT",
        "FUEL MOVE RIGHT",
        "FUEL JETTISON LEFT",
        "FUEL JETTISON RIGHT",
        "APU",
		"ASM",
		"ANTI ICE",
        "AUTO PILOT",
        "ILS RUNWAY SWITCH",
        "TIME UP",
        "TIME DOWN"
    };


    public override void InitView()
    {

        // initList keeps later InitView calls from adding a second set of rows to the grid.
        if (!initList)
            initKeyList();
        base.InitView();

    }


    void initKeyList()
    {
        UIButtonKeysE lastButton = backButton;

        for (int i = 0; i < keyCodes.Length; i++)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, keyReference);
            // The first row created becomes the initial focus unless a focus target is already
            // set.
            if (FirstControlFocus == null)
                FirstControlFocus = go;
            InputKeyText lbl = go.GetComponent<InputKeyText>();
            lbl.KeyPrefCode = keyCodes[i];
            lbl.LblKey = go.transform.Find("KeyCode").GetComponent<UILabel>();

            // Localization.Get returns the key itself when no translation exists, so equality
            // means falling back to the built-in English name.
            string localized = Localization.Get(keyCodes[i]);
            if (localized.Equals(keyCodes[i]))
                localized = keyNames[i];

            go.transform.Find("KeyName").GetComponent<UILabel>().text = localized;

            UIButtonKeysE currentButton = go.transform.Find("KeyName").GetComponent<UIButtonKeysE>();

            // True only for the first row: right from back and left from reset both lead to it.
            if (lastButton == backButton)
            {
                backButton.selectOnRight = currentButton;
                resetButton.selectOnLeft = currentButton;
            }

            // Up/down links chain the rows in order: back, row 0, row 1 and so on to row 40, with
            // each row's up pointing to the one above.
            lastButton.selectOnDown = currentButton;
            currentButton.selectOnUp = lastButton;

            lastButton = currentButton;
            go.SetActive(true);

        }

        // Closes the ring: down from the last row returns to back, and up from back goes to the
        // last row.
        lastButton.selectOnDown = backButton;
        backButton.selectOnUp = lastButton;

        // Lays out the rows added above in grid order.
        grid.Reposition();

        initList = true;
    }

    public void Home()
    {
        MenuMaster.instance.LoadView("Settings");
    }


    public void Reset()
    {
        // After loading with true, each row is told to Reload so its label matches the bindings
        // just loaded.
        InputKeys.Load(true);
        foreach (InputKeyText key in grid.GetComponentsInChildren<InputKeyText>())
        {
            key.Reload();
        }
    }

}
