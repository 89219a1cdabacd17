/*
 * Scripts an engine-start and takeoff tutorial. LoadWeatherSet sets calm, lightly clouded weather
 * and instantiates the DAY weather prefab. Awake sets the aircraft and start state before
 * base.Awake(), then fills Steps with start-up, panel, flap, throttle, takeoff, gear and flap-up
 * steps. The index of the gear-up step is recorded so that LateUpdate can catch a player who gets
 * airborne before reaching the tutorial's takeoff step. In that case it inserts a message and a
 * panel change at that index and jumps there.
 */
using UnityEngine;

public class EL_Mission0001 : Level_BaseMission
{
    /// <summary>
    /// The gear-up step and its index in Steps mark where the sequence continues after a self-made
    /// takeoff.
    /// </summary>
    private LevelStep stepAfterTakeOff;
    private int stepAfterTakeOffIndex;

    protected override void LoadWeatherSet()
    {
        string issimPrefab = "WeatherSets/DAY";

        // No wind, 0.2 clouds at height 0.7, no fog, storm or rain, all set before the prefab is
        // instantiated.
        SettingsWind = .00f;
        SettingsWindDirection = .0f;
        SettingsClouds = .2f;
        SettingsFog = 0;
        SettingsCloudsHeight = .7f;
        SettingsStorm = false;
        SettingsRain = false;

        GameObject.Instantiate(Resources.Load(issimPrefab));
    }

	//-------------------------------------------------
	// OVERRIDES
	//-------------------------------------------------

	protected override void InstantiateControls()
	{
		// Remote-controlled sessions skip panel and tutorial setup.
		if (!Master.RemoteControlled)
		{
			base.InstantiateControls();
			Manager.instance.showPanelSelector(false, true);
			InstantiateTutorial("Tutorial_Engine_Start");
		}
	}

	protected override void Awake()
	{
		// Engine off with zero power and speed, so the mission starts on the ground at these
		// coordinates and heading.
		Master.Aircraft = "R340";
		StartEngineState = Engine.EngineState.Off;
		StartPotenza = 0.0f;
		StartSpeed = 0f;
		MapStartLatitude = 38.175f;
		MapStartLongitude = 13.09f;
		StartLatitude = 38.1749f;
		StartLongitude = 13.0848f;
		StartRotationY = 66.9f;

		base.Awake();

        setOverTakeoffTag("LICJ");

		// The same airport tag is passed to setOverTakeoffTag and used to look up the airport for
		// the navigation manager.
		MngAirport a = MngMain.getAirport("LICJ");
		InstantiateNavigationManager(a, false, false);

        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_welcome")));

        Steps.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_panel1"), 1, false));
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_engineon_into")));
        Steps.Add(new LevelStep_EngineOneOn(TextMessageEntity.CreateLocalized("msg_mss_01_engineon"), "1_EngineSwitch1", "click0"));
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_engineon_ok")));

        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_intro")));
        Steps.Add(new LevelStep_EngineOneStart(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart"), 0, "Tutorial_Engine_Start", string.Empty));
        Steps.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_ok")));

        Steps.Add(new LevelStep_EngineStartAll(TextMessageEntity.CreateLocalized("msg_mss_01_enginestartall"), true, true));

        Steps.Add(new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_panel2"), 2, false));
        Steps.Add(new LevelStep_FlapsDown(
            TextMessageEntity.CreateLocalized("msg_mss_01_flap"),
            12.5f,
            true,
            "2_Flaps", "down",
            new TextMessagePool(14f,
                TextMessageEntity.CreateLocalized("msg_mss_01_flap_sol_a"),
                TextMessageEntity.CreateLocalized("msg_mss_01_flap_sol_b")
            )
        ));
        Steps.Add(new LevelStep_ELThrottleUp(
            TextMessageEntity.CreateLocalized("msg_mss_01_maxpower"),
            0.999f,
            "2_Throttle", "up",
            new TextMessagePool(14f,
                TextMessageEntity.CreateLocalized("msg_mss_01_maxpower_sol_a"),
                TextMessageEntity.CreateLocalized("msg_mss_01_maxpower_sol_b")
            )
        ));
        Steps.Add(new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_01_takeoff"),
            600, 200, "2_PFD_Label_Speed", "pulse"));
        
        Steps.Add(stepAfterTakeOff = new LevelStep_GearUp(TextMessageEntity.CreateLocalized("msg_mss_01_gear")));
        // Example, if Steps is empty after base.Awake(): the gear-up step is the fourteenth added,
        // so the index is 13 and the TakeOff step sits at 12.
        stepAfterTakeOffIndex = Steps.IndexOf(stepAfterTakeOff);
        
        Steps.Add(new LevelStep_FlapsUp(
            TextMessageEntity.CreateLocalized("msg_mss_01_flapoff"), 
            "2_Flaps", "up",
            new TextMessagePool(14f,
                TextMessageEntity.CreateLocalized("msg_mss_01_flapoff_sol_a"),
                TextMessageEntity.CreateLocalized("msg_mss_01_flapoff_sol_b")
            )
        ));


        TextMessageEntity tm = TextMessageEntity.CreateLocalized("msg_mss_01_finish");
        // The duration is set on the message before it is wrapped in the final step.
        tm.duration = 20;
        Steps.Add( new LevelStep(tm));

	}
	
    private void LateUpdate()
    {
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;


        // With index 13, this covers steps 1 to 11: the welcome at 0 and the TakeOff step at 12
        // are excluded, so only an early takeoff triggers it.
        if (CurrentStepIndex > 0 && CurrentStepIndex < (stepAfterTakeOffIndex-1)
            &&
            ActiveAircraft.Stato == eAereoState.INVOLO
            )
        {
            Debug.Log(CurrentStepIndex + " " + stepAfterTakeOffIndex + " " + ActiveAircraft.Stato);

            //e sono a metà self takeoff o atterrato; reset step
            CurrentStep.Stop();
            // Both inserts use the same index, so the second lands in front: the self-takeoff
            // message, then the panel-2 change, then gear-up, now two places later.
            Steps.Insert(stepAfterTakeOffIndex, new LevelStep_ELChangePanel(TextMessageEntity.CreateLocalized("msg_mss_01_selftakeoff_panel2"), 2, false));
            Steps.Insert(stepAfterTakeOffIndex, new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_01_selftakeoff")));
		    
            // stepAfterTakeOffIndex now points at the inserted message, which is where the
            // sequence restarts.
            SetStep(stepAfterTakeOffIndex);
        }
    }
}
