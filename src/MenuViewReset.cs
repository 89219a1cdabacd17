/*
 * Confirms a preference wipe. Reset calls Master.ResetPrefs and returns to Settings, and Back
 * returns without changing anything.
 */
using UnityEngine;

public class MenuViewReset : MenuView {

    public void Back() {
        MenuMaster.instance.LoadView("Settings");
    }

    public void Reset() {
        Master.ResetPrefs();
        MenuMaster.instance.LoadView("Settings");
    }
}
