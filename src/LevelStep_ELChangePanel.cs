/*
 * Completes when the level's CurrentPanelIndex equals the target, and can hide the panel selector
 * at that moment. The constructor points the tutorial at a left or right switch and builds two
 * localized solicit messages whose keys end in the target index.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Step per la Easy Landing
/// </summary>
public class LevelStep_ELChangePanel : LevelStep
{
    bool lockPanelAfterChange;
    int panelIndexTarget;

    public LevelStep_ELChangePanel(TextMessageEntity me, int _PanelIndexTarget, bool _lockPanelAfterChange = false) :
        base(me)
    {

        panelIndexTarget = _PanelIndexTarget;
        lockPanelAfterChange = _lockPanelAfterChange;

        // Indices 3 and above use SwitchL with the verb shifted down by 3, so index 4 gives Tut1.
        // Lower indices use SwitchR unchanged, so index 2 gives Tut2.
        if (panelIndexTarget >= 3)
        {
            tutorialControlName = "SwitchL";
            tutorialVerb = "Tut" + (panelIndexTarget - 3).ToString();
        }
        else
        {
            tutorialControlName = "SwitchR";
            tutorialVerb = "Tut" + panelIndexTarget;
        }

        solicitMessagesPool = new TextMessagePool(20, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized(string.Format("msg_panel_sol_a{0}", panelIndexTarget), TextMessageEntity.Expression.Normal, TextMessageEntity.MessageUrgency.Normal),
            TextMessageEntity.CreateLocalized(string.Format("msg_panel_sol_b{0}", panelIndexTarget), TextMessageEntity.Expression.Normal, TextMessageEntity.MessageUrgency.Normal), });
    }

    override public bool isAccomplished()
    {
        bool targetReached = Level.ActiveLevel.CurrentPanelIndex == panelIndexTarget;
        if (targetReached && lockPanelAfterChange)
        {
            Manager.instance.showPanelSelector(false, false);
        }
        return targetReached;
    }
}
