/*
 * A level step that highlights the brake and inversoriControl controls of the current cockpit
 * panel, and completes once the aircraft is stopped at the place named by target. Init picks the
 * controls by panel index and calls Evidence on each one found; StopTutorial ends the highlight on
 * the same controls.
 */
using System;
using UnityEngine;

public class LevelStep_InversoriTutorial : LevelStep
{
    private string target;
    SingleControlManager brakeControl;
    SingleControlManager inversoriControl;
    string brakeVerb = "brake";

    public LevelStep_InversoriTutorial(TextMessageEntity me, string _target, TextMessagePool solicit = null) : base(me, null, null, solicit)
    {
        target = _target;
    }

    public override bool isAccomplished()
    {
        // Stato must be ATTERRATOBASE or ATTERRATOHANGAR, and AtterratoIn must then equal target
        // exactly.
        bool fermo = Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR;
        return fermo && Level.ActiveLevel.ActiveAircraft.AtterratoIn.Equals(target);
    }

    public override void Init()
    {
        base.Init();
        int id = Level.ActiveLevel.CurrentPanelIndex;
        // Panel 1 has no brake control, and panel 3 or any index above 5 gets neither control;
        // null controls are skipped below.
        if (id == 0)
        {
            brakeControl = Manager.instance.getControl("0_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("0_Throttle");
        }
        else if (id == 1)
        {
            inversoriControl = Manager.instance.getControl("1_Engine1");
        }
        else if (id == 2)
        {
            brakeControl = Manager.instance.getControl("2_SimpleBrakeBR");
            // On this panel the brake is highlighted with the verb down instead of brake.
            brakeVerb = "down";
            inversoriControl = Manager.instance.getControl("2_Throttle");
        }
        else if (id == 4)
        {
            brakeControl = Manager.instance.getControl("4_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("4_Throttle");
        }
        else if (id == 5)
        {
            brakeControl = Manager.instance.getControl("5_Gear_And_AirBrakeBR");
            inversoriControl = Manager.instance.getControl("5_Throttle");
        }

        if (brakeControl != null)
        {
            brakeControl.Evidence(brakeVerb);
        }

        if (inversoriControl != null)
        {
            inversoriControl.Evidence("down");
        }
    }

    /// <summary>
    /// Does not call the base version; only these two highlights are stopped.
    /// </summary>
    protected override void StopTutorial()
    {
        if (brakeControl != null)
        {
            brakeControl.StopEvidence();
        }

        if (inversoriControl != null)
        {
            inversoriControl.StopEvidence();
        }
    }
}
