/*
 * Scripts a guided landing tutorial. Awake builds one LevelPhase of LevelSteps for each Phases
 * value and appends them to Steps in enum order. During the intro, controls stay locked until a
 * LevelStep_Do unlocks them and sets input calibration. LateUpdate compares the running step's
 * phase ID against four key steps held in fields (approach, alignment, gear down, landing). When a
 * later phase is reached while an earlier key step is not accomplished, it stops the current step,
 * rebuilds Steps from that earlier phase onward and restarts at index 0. A finished landing skips
 * straight to the stopping phases, and being above 500 on y in STOPPING without having landed puts
 * a takeoff step first.
 */
using UnityEngine;
using System.Collections.Generic;

public class EL_Mission0000 : Level_BaseSummaryMission
{
	/// <summary>
	/// Values are compared as ints in LateUpdate, so their declaration order must match the order
	/// in which the phases run; reordering them changes which rollback checks fire.
	/// </summary>
	public enum Phases
	{
		INTRO,
		AVVICINAMENTO,
		ALLINEAMENTO,
		PREPARAZIONE,
		ATTERRAGGIO,
		STOPPING,
		FINISH
		
	}

    /// <summary>
    /// Each phase holds the steps of one Phases value, and the same phase objects are appended
    /// again each time LateUpdate rebuilds Steps, so isAccomplished() keeps asking the same step
    /// instances.
    /// </summary>
    private LevelPhase intro = new LevelPhase((int)Phases.INTRO);
    private LevelPhase avvicinamento = new LevelPhase((int)Phases.AVVICINAMENTO);
	private LevelPhase allineamento = new LevelPhase((int)Phases.ALLINEAMENTO);
    private LevelPhase preparazione = new LevelPhase((int)Phases.PREPARAZIONE);
    private LevelPhase atterragio = new LevelPhase((int)Phases.ATTERRAGGIO);
    private LevelPhase stopping = new LevelPhase((int)Phases.STOPPING);
	private LevelPhase finish = new LevelPhase((int)Phases.FINISH);

    /// <summary>
    /// Key steps whose isAccomplished() result decides every rollback in LateUpdate; their messages
    /// are switched between the normal and the "_new" texts on each rebuild.
    /// </summary>
    private LevelStep stepAvvicinamento;
    private LevelStep stepAllineamento;
    private LevelStep stepCarrelliGiu;
	private LevelStep stepAtterraggio;

    /// <summary>
    /// Only assigned when Master.RemoteControlled is false; an intro step activates it once the
    /// instrument readouts are done.
    /// </summary>
    private GameObject tutorialDirection;
	
	//-------------------------------------------------
	// OVERRIDES
	//-------------------------------------------------
	
	protected override void InstantiateControls()
	{
		Debug.Log("Instantiate Controls");
		
		// Remote-controlled sessions skip all local panel and tutorial setup.
		if (!Master.RemoteControlled)
		{
			
			
			base.InstantiateControls();
			AutoFlaps = true;
			
			Manager.instance.showPanelSelector(false, false);
			
			// Disabilito i pannelli attivi perchè possono dare fastidio all'avvio
			for (int i = 0; i < ControlPanels[0].transform.childCount; i++)
				ControlPanels[0].transform.GetChild(i).gameObject.SetActive(false);
            
			Manager.instance.showPanelSelector(false, false);
			
			// The pitch and roll intro steps target this tutorial object with "pitch_help" and
			// "rotate_help".
			InstantiateTutorial("Tutorial_Roll_And_Pitch");

            tutorialDirection = InstantiateTutorial("Tutorial_Direction");
		}
	
	}

	
	protected override void Awake()
	{
        // Start state is assigned before base.Awake() is called: both tanks at 0.25, panel 0, fly
        // path shown, start speed 160. ActiveAircraft is only used after base.Awake().
        aircraftState = new ChallengerAircraftState(true, true);
        aircraftState.startTankLeft = .25f;
        aircraftState.startTankRight = .25f;
       
		startPanel = 0;
		showFlyPath = true;
		StartSpeed = 160f;
		 
		base.Awake();
        
        // Input stays locked during the altitude, speed and radar readouts until the LevelStep_Do
        // further down unlocks it.
        ActiveAircraft.ControlsDisabled = true;

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_intro")));

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_alt"), "0_Altitude", "Value"));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_speed"), "0_Speed", "Value"));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_radar"), "0_Radar", "Radar"));

        intro.Add(new LevelStep_Do(delegate() { tutorialDirection.SetActive(true); }));

        intro.Add(new LevelStep_Do(delegate()
        {
            Level.ActiveLevel.ActiveAircraft.ControlsDisabled = false;
            // Calibration is taken when control is handed over, right before the pitch and roll
            // lessons.
            InputManager.ActiveInputManager.SetCalibration();
        }));

        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_pitch"), "Tutorial_Roll_And_Pitch", "pitch_help"));
        intro.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_roll"), "Tutorial_Roll_And_Pitch", "rotate_help"));

        stepAvvicinamento = avvicinamento.Add(
            new LevelStep_FlyTo(
                TextMessageEntity.CreateLocalized("msg_mss_00_flyto"),
                19909f)
        );


        stepAllineamento = allineamento.Add(
            new LevelStep_ELAlignForLanding(
                TextMessageEntity.CreateLocalized("msg_mss_00_align"),
                null, null,
                new TextMessagePool(14f,
                    TextMessageEntity.CreateLocalized("msg_mss_00_align_sol_a"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_align_sol_b")
                )
            )
        );
        

        // Throttle must come down to 0.5 here. The stopping phase reuses this step type with 0.01.
        preparazione.Add(new LevelStep_ELThrottleDown(
            TextMessageEntity.CreateLocalized("msg_mss_00_powerdown"), 
            0.5f,
                new TextMessagePool(14f,
                    TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_a"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_b"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_powerdown_sol_c")
                )
            
            ));
        preparazione.Add(new LevelStep_Speed(
            TextMessageEntity.CreateLocalized("msg_mss_00_speeddown"),
            "0_Gear_And_AirBrakeBR", "brake",
                new TextMessagePool(14f,
                    TextMessageEntity.CreateLocalized("msg_mss_00_speeddown_sol_a"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_speeddown_sol_b")
                )
            
            ));
        // Kept in a field because a missing gear-down sends the player back to this phase.
        stepCarrelliGiu = preparazione.Add(new LevelStep_GearDown(TextMessageEntity.CreateLocalized("msg_mss_00_geardown"),"0_Gear_And_AirBrakeBR", "gear"));
        
        stepAtterraggio = atterragio.Add(new LevelStep_ELLandingAirbaseTutorial(TextMessageEntity.CreateLocalized("msg_mss_00_landing"), "LICJ"));
        atterragio.Add(new LevelStep(TextMessageEntity.CreateLocalized("msg_mss_00_landing_ok")));

        stopping.Add(new LevelStep_ELThrottleDown(
            TextMessageEntity.CreateLocalized("msg_mss_00_poweroff"),
            0.01f,
                    new TextMessagePool(14f,
                    TextMessageEntity.CreateLocalized("msg_mss_00_poweroff_sol_a"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_poweroff_sol_b")
                )
            
            )
        );
        stopping.Add(new LevelStep_ELLandingStopTutorial(
            TextMessageEntity.CreateLocalized("msg_mss_00_brake"), 
            "LICJ",
                     new TextMessagePool(14f,
                    TextMessageEntity.CreateLocalized("msg_mss_00_brake_sol_a"),
                    TextMessageEntity.CreateLocalized("msg_mss_00_brake_sol_b")
                )
            
            ));

        finish.Add(new LevelStep_Success(TextMessageEntity.CreateLocalized("msg_mss_00_finish")));

		// Appending in enum order makes levelPhaseID rise along Steps, which the greater-than and
		// less-than checks in LateUpdate depend on.
		Steps.AddRange(intro);
        Steps.AddRange(avvicinamento);
		Steps.AddRange(allineamento);
		Steps.AddRange(preparazione);
		Steps.AddRange(atterragio);
        Steps.AddRange(stopping);
		Steps.AddRange (finish);
	}

    void LateUpdate()
    {
        // No rollback is evaluated while a GUI message is being shown or a stall is in progress.
        if (CurrentStep == null || Manager.instance.GUIMessage.isProcessingAMessage())
            return;

        if (isStallInProgress())
            return;

        // Example: at a PREPARAZIONE step (3 > 1) with stepAvvicinamento not accomplished, the
        // list restarts at the approach with the "_new" text.
        if (CurrentStep.levelPhaseID > (int)Phases.AVVICINAMENTO && !stepAvvicinamento.isAccomplished())
        {
            Debug.Log("Nuovo avvicinamento");

            CurrentStep.Stop();
            Steps = new List<LevelStep>();


            
            // Alignment and gear texts go back to normal because an earlier rollback may have
            // switched them to the "_new" variants.
            stepAvvicinamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_flyto_new");
            stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_align");
            stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");


            Steps.AddRange(avvicinamento);
            Steps.AddRange(allineamento);
            Steps.AddRange(preparazione);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
		    
            // The checks below run in the same frame against whatever step SetStep(0) made
            // current.
            SetStep(0);
        }
        // The upper bound means a missed alignment no longer pulls the player back once STOPPING
        // has begun.
        if (CurrentStep.levelPhaseID > (int)Phases.ALLINEAMENTO && CurrentStep.levelPhaseID < (int)Phases.STOPPING && !stepAllineamento.isAccomplished() )
        {
            Debug.Log("Nuovo allineamento");

            CurrentStep.Stop();
            Steps = new List<LevelStep>();

            stepAllineamento.message = TextMessageEntity.CreateLocalized("msg_mss_00_align_new");
            stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");
		
            
            Steps.AddRange(allineamento);
            Steps.AddRange(preparazione);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);
		    
            SetStep(0);
        }
        // A gear-down not done by the landing phase restarts from the whole preparation phase,
        // with the "_new" gear text.
        if (CurrentStep.levelPhaseID > (int)Phases.PREPARAZIONE  && !stepCarrelliGiu.isAccomplished())
        {
            Debug.Log("Nuova preparazione");

            CurrentStep.Stop();
            Steps = new List<LevelStep>();

            stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown_new");
            
            Steps.AddRange(preparazione);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);

            SetStep(0);
        }
        // STOPPING reached without stepAtterraggio accomplished while AircraftPosition.y is over
        // 500 restarts with a takeoff step ahead of alignment.
        if (CurrentStep.levelPhaseID == (int)Phases.STOPPING && !stepAtterraggio.isAccomplished()
            && StateManager.ActiveStateManager.AircraftPosition.y > 500)
        {
            Debug.Log("Riparto dal takeoff");

            CurrentStep.Stop();
            Steps = new List<LevelStep>();

            stepCarrelliGiu.message = TextMessageEntity.CreateLocalized("msg_mss_00_geardown");

            LevelStep s =
                new LevelStep_TakeOff(TextMessageEntity.CreateLocalized("msg_mss_00_takeoff"), 2000, 200, null, null);
                // Tagging the takeoff step with the ALLINEAMENTO ID keeps it under the thresholds
                // of the alignment, preparation and STOPPING checks, so they don't rebuild the
                // list during the climb.
                s.levelPhaseID = (int)Phases.ALLINEAMENTO;

            Steps.Add(s);

            Steps.AddRange(allineamento);
            Steps.AddRange(preparazione);
            Steps.AddRange(atterragio);
            Steps.AddRange(stopping);
            Steps.AddRange(finish);

            SetStep(0);
        }
        // Landing done while an earlier phase is still current drops all remaining earlier steps
        // and goes straight to stopping and finish.
        if (CurrentStep.levelPhaseID < (int)Phases.STOPPING && stepAtterraggio.isAccomplished())
        {
           
            Debug.Log("Atterrato avvio gli step di stop");

            CurrentStep.Stop();
            Steps = new List<LevelStep>();

            Steps.AddRange(stopping);
            Steps.AddRange(finish);
		    
            SetStep(0);
        }
    }
}
