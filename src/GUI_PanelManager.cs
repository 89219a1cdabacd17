using UnityEngine;

/// <summary>
/// Maps a selector onto control panel indexes offset by panelGroup. It switches the level's panel
/// when the level allows it, and otherwise snaps the selector back to the current panel.
/// </summary>
public class GUI_PanelManager : MonoBehaviour {

    public int panelGroup = 0;
    SingleControlManager_Selector selector;

    void Awake() {
        selector = GetComponent<SingleControlManager_Selector>();
    }

    public void OnSelectionChange() {
        // A SelectedIndex of -99 is skipped without changing anything.
        if (selector.SelectedIndex == -99) {
            return;
        }
        if (Level.ActiveLevel.canSelectControlPanel(selector.SelectedIndex+panelGroup)) {
            Level.ActiveLevel.CurrentPanelIndex = selector.SelectedIndex + panelGroup;
        } else {
            int cIndex = Level.ActiveLevel.CurrentPanelIndex;
            // Snaps back only if the current panel is within panelGroup to panelGroup+2; e.g.
            // panelGroup 3 and current panel 4 set the selector to 1.
            if (cIndex >= panelGroup && cIndex <= panelGroup + 2) {
                selector.SelectedIndex = cIndex - panelGroup;
            }
        }
    }

}
