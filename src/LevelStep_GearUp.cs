/*
 * A level step accomplished when the active aircraft's landing gear state is UP; its tutorial
 * points at the gear switch and its solicit pool holds two localized reminders.
 */
using UnityEngine;

public class LevelStep_GearUp : LevelStep
{   
    public LevelStep_GearUp(TextMessageEntity _message) : base(_message)
    {
        tutorialControlName = "2_GearSwitch";
        tutorialVerb = "click0";
        solicitMessagesPool = new TextMessagePool(20f, 
                                                  TextMessageEntity.CreateLocalized("msg_mss_01_gear_sol_a"), 
                                                  TextMessageEntity.CreateLocalized("msg_mss_01_gear_sol_b"));
    }

    public override bool isAccomplished()
    {
        return Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.UP;
    }

}
