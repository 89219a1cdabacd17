/*
 * Animates the moving parts of a four-engine aircraft on each physics step: the nose and pedana
 * open/close clips with their sounds, the flap transition clips, mirrored wheels, airbrake
 * spoilers, control surfaces, reverser parts and landing gear visibility. The nose and pedana each
 * run a small state machine over three flags. Each frame the flags are compared with the
 * OptionA/OptionB requests, and the result is published as OptionAState/OptionBState: 0 when open,
 * 1 when closed, or the clip's progress in between. InitReplay restores a recorded state into
 * those flags, and the cockpit model's nose copies the state through alignCockpitAnimation.
 * SetFlaps only chooses a target flap index; FixedUpdate plays the matching clip.
 */
using KGFUtils.Settings;
using UnityEngine;

public class Aircraft_RN123 : Aircraft
{

    #region animation

	/// <summary>
	/// Second animated model whose nose clip is kept in step with goModel's. It is fetched lazily
	/// in AnimazioneNose if alignCockpitAnimation has not supplied it yet.
	/// </summary>
	private GameObject goModelCockpit;    //Visualize realtime animated model.

    #endregion

    #region Variabili

    /// <summary>
    /// Gets the same local rotation as goWheelMeshFront every FixedUpdate.
    /// </summary>
    public Transform otherFrontWheel;

    private const string noseAnimationName = "nose";

    public Transform referenceRightWheel;
    public Transform referenceLeftWheel;
    /// <summary>
    /// Each clone copies the rotation of its reference wheel every FixedUpdate, so only the
    /// references need to be driven.
    /// </summary>
    public Transform[] cloneRightWheels;
    public Transform[] cloneLeftWheels;

    public GameObject goAudioNose_Start;
    public GameObject goAudioNose_Loop;
    public GameObject goAudioNose_End;

    /// <summary>
    /// noseOpened is the settled side (true = open, state 0), noseMoving means a clip is running
    /// toward OptionA, and noseHalfAnimation marks a travel that was reversed partway, so the next
    /// move starts from the current clip time.
    /// </summary>
    bool noseOpened;
    bool noseMoving;
    bool noseHalfAnimation;


    private const string pedanaAnimationName = "pedana";

    public GameObject goAudioPedana_Start;
    public GameObject goAudioPedana_Loop;
    public GameObject goAudioPedana_End;
    bool pedanaOpened;
    bool pedanaMoving;
    bool pedanaHalfAnimation;


    /// <summary>
    /// Pause snapshot for the six sounds: indices 0-2 are pedana start/loop/end and 3-5 are nose
    /// start/loop/end.
    /// </summary>
    bool[] audioPlaing = new bool[6];

	/// <summary>
	/// Sentinel that SetAirbrake treats as "no angle yet" and snaps straight to the target the
	/// first time.
	/// </summary>
	float lastAirBrakeAngle = 99999;

    public GameObject goRudderV2;
    public GameObject goRudderV2b;

    #endregion


    #region PURE VIRTUAL METHODS IMPLEMENTATION



    protected override void Awake()
    {

		Debug.Log ("AIRCRAFT AWAKE!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");

        base.Awake();



        // Time 1 is the closed pose, and the opening moves play these clips backward toward 0.
        // This matches the state 1 set below and the default false noseOpened/pedanaOpened.
        goModel.animation[pedanaAnimationName].normalizedTime = 1;
        goModel.animation[noseAnimationName].normalizedTime = 1;


        OptionAState = 1;

        OptionBState = 1;

    
    }


    protected override void FixedUpdate()
    {
        base.FixedUpdate();

        // The pedana and nose state machines run before the wheel and flap work and may switch
        // engines off.
        AnimazionePedana();

        AnimazioneNose();

        otherFrontWheel.localEulerAngles = goWheelMeshFront.transform.localEulerAngles;
        foreach(Transform T in cloneRightWheels)
        {
            T.localEulerAngles = referenceRightWheel.localEulerAngles;
        }
        foreach (Transform T in cloneLeftWheels)
        {
            T.localEulerAngles = referenceLeftWheel.localEulerAngles;
        }



        // A flap index of -1 means the flaps are not yet initialised. The resting clip
        // "flaps"+index is played at triple speed to reach the target pose quickly, without
        // sounds.
        if (currenFlapsPositionIndex == -1)
        {
            Debug.Log("Init Flaps to :" + targetFlapsPositionIndex);
            currenFlapsPositionIndex = targetFlapsPositionIndex;
            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.animation[lastFlapsAnimationName].normalizedTime = 0;
            goModel.animation[lastFlapsAnimationName].speed = 3;
            goModel.animation.Blend(lastFlapsAnimationName);
        }

        // A new transition starts only once the previous flap clip has stopped. The current index
        // then jumps to the target at once, so a target that changes mid-clip is handled only
        // after that clip ends.
        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            if (lastFlapsAnimationName == null || !goModel.animation.IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.audio.Play();

                goAudioFlap_Loop.audio.Play();

                // Transition clips are named by lower then higher index. For 1 to 3, "flaps13"
                // plays forward from 0. For 3 to 1, the same "flaps13" plays backward from 1 at
                // speed -1.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 0f;
                    goModel.animation[lastFlapsAnimationName].speed = 1;
                    goModel.animation.Blend(lastFlapsAnimationName);

                }
                else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 1f;
                    goModel.animation[lastFlapsAnimationName].speed = -1;
                    goModel.animation.Blend(lastFlapsAnimationName);

                }


                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }
        // The loop sound runs until the flap clip ends, then gives way to the end sound.
        if (goAudioFlap_Loop.audio.isPlaying && !goModel.animation.IsPlaying(lastFlapsAnimationName))
        {

            goAudioFlap_Loop.audio.Stop();
            goAudioFlap_End.audio.Play();
        }

	}



    /// <summary>
    /// Allinea l'animazione del gemello esterno all'abitacolo
    /// </summary>
    /// <param name="animatedModel"></param>
    public override void alignCockpitAnimation(GameObject animatedModel)
    {
        goModelCockpit = animatedModel;
        // While the nose is moving, the cockpit copy takes over time and speed so both finish
        // together. Otherwise it is posed directly at OptionAState, where 0 is open and 1 is
        // closed.
        if (goModel.animation.IsPlaying(noseAnimationName))
        {
            goModelCockpit.animation[noseAnimationName].normalizedTime = goModel.animation[noseAnimationName].normalizedTime;
            goModelCockpit.animation[noseAnimationName].speed = goModel.animation[noseAnimationName].speed;
            goModelCockpit.animation.Blend(noseAnimationName);
        }
        else
            goModelCockpit.SampleAnimation(goModelCockpit.animation[noseAnimationName].clip, goModelCockpit.animation[noseAnimationName].clip.length * OptionAState);


    }

    public override void InitReplay( ObjectFrame Frame )
    {
        ObjectFrameAircraft frame = (ObjectFrameAircraft)Frame;

        // Stops the clip and poses the model at the recorded fraction of its length, e.g. state
        // 0.25 samples at a quarter of the clip.
        goModel.animation.Stop(noseAnimationName);
        goModel.SampleAnimation(goModel.animation[noseAnimationName].clip, goModel.animation[noseAnimationName].clip.length * frame.OptionAState);
        
        // Exactly 0 or 1 is a resting pose: state 0 is open, and all nose sounds are silenced.
        if (frame.OptionAState == 0 || frame.OptionAState == 1)
        {
            Debug.Log("Init Replay Normalized state:" + frame.OptionAState);

            noseOpened = frame.OptionAState == 0 ? true : false;
            noseMoving = false;
            noseHalfAnimation = false;

            goAudioNose_Start.audio.Stop();
            goAudioNose_Loop.audio.Stop();
            goAudioNose_End.audio.Stop();
        }
        else
        {
            Debug.Log("Init Replay Normalized state:" + frame.OptionAState);
            // A fraction in between is a travel in progress. noseOpened is set opposite to OptionA
            // so AnimazioneNose sees an unmet request and waits for this clip to stop. Speed
            // follows the direction of OptionA.
            noseOpened = !OptionA;
            noseMoving = true;
            noseHalfAnimation = false;

            goAudioNose_Start.audio.Stop();
            goAudioNose_Loop.audio.Play();
            goAudioNose_End.audio.Stop();

            goModel.animation[noseAnimationName].speed = OptionA ? -0.5f : 0.5f;
            goModel.animation.Blend(noseAnimationName);


        }

        // The pedana is restored the same way as the nose, from OptionBState and OptionB.
        goModel.animation.Stop(pedanaAnimationName);
        goModel.SampleAnimation(goModel.animation[pedanaAnimationName].clip, goModel.animation[pedanaAnimationName].clip.length * frame.OptionBState);
        if (frame.OptionBState == 0 || frame.OptionBState == 1)
        {

            pedanaOpened = frame.OptionBState == 0 ? true : false;
            pedanaMoving = false;
            pedanaHalfAnimation = false;

            goAudioPedana_Start.audio.Stop();
            goAudioPedana_Loop.audio.Stop();
            goAudioPedana_End.audio.Stop();
        }
        else
        {


            pedanaOpened = !OptionB;
            pedanaMoving = true;
            pedanaHalfAnimation = false;

            goAudioPedana_Start.audio.Stop();
            goAudioPedana_Loop.audio.Play();
            goAudioPedana_End.audio.Stop();

            goModel.animation[pedanaAnimationName].speed = OptionB ? -0.5f : 0.5f;
            goModel.animation.Blend(pedanaAnimationName);

        }

        // Runs after this class has set its own nose and pedana state.
        base.InitReplay( Frame );
    }

    public override void ReplayPauseChanged(bool ReplayPaused)
    {
        base.ReplayPauseChanged(ReplayPaused);

        // Records which of the six sounds were playing before pausing, so resuming restarts only
        // those.
        if (ReplayPaused)
        {
            audioPlaing[0] = goAudioPedana_Start.audio.isPlaying;
            audioPlaing[1] = goAudioPedana_Loop.audio.isPlaying;
            audioPlaing[2] = goAudioPedana_End.audio.isPlaying;

            audioPlaing[3] = goAudioNose_Start.audio.isPlaying;
            audioPlaing[4] = goAudioNose_Loop.audio.isPlaying;
            audioPlaing[5] = goAudioNose_End.audio.isPlaying;

            goAudioNose_Start.audio.Pause();
            goAudioNose_Loop.audio.Pause();
            goAudioNose_End.audio.Pause();


            goAudioPedana_Start.audio.Pause();
            goAudioPedana_Loop.audio.Pause();
            goAudioPedana_End.audio.Pause();

        }
        else
        {
            if (audioPlaing[0])
                goAudioPedana_Start.audio.Play();
            if (audioPlaing[1])
                goAudioPedana_Loop.audio.Play();
            if (audioPlaing[2])
                goAudioPedana_End.audio.Play();

            if (audioPlaing[3])
                goAudioNose_Start.audio.Play();
            if (audioPlaing[4])
                goAudioNose_Loop.audio.Play();
            if (audioPlaing[5])
                goAudioNose_End.audio.Play();
        }
    }

    #endregion

    void AnimazioneNose()
    {
        // If alignCockpitAnimation has not supplied the cockpit model yet, it is taken from the
        // active level's cockpit and posed at the current state.
        if (goModelCockpit == null)
        {
            goModelCockpit = Level.ActiveLevel.cockpit.GetComponent<CockpitModelReference>().animatedModel;
            goModelCockpit.SampleAnimation(goModelCockpit.animation[noseAnimationName].clip, goModelCockpit.animation[noseAnimationName].clip.length * OptionAState);

        }

        // During replay OptionAState is left to the replay data; otherwise it reports clip
        // progress while moving, or 0/1 at rest.
        if (!Master.Replay)
        {
            if (noseMoving)
                OptionAState = goModel.animation[noseAnimationName].normalizedTime;
            else
                OptionAState = noseOpened ? 0 : 1;
        }

        // While the nose is open or moving, every started engine of the four is switched off, both
        // in the input manager and on its cockpit switch control "1_EngineSwitch1" to
        // "1_EngineSwitch4".
        if (noseOpened || noseMoving)
        {
            for (int i = 0; i < 4; i++)
                if (goEngineManager[i].CurrentEngineState == Engine.EngineState.Started)
                {
                    InputManager.ActiveInputManager.setEngineSwitch(i, false);
                    (Manager.instance.getControl("1_EngineSwitch" + (i + 1).ToString()) as SingleControlManager_Switch).Checked = false;
                }
        }




        // A request that differs from the settled side either finishes a running travel or starts
        // a new one.
        if (noseOpened != OptionA )
        {
            if( noseMoving )
            {
                // The travel is complete when the clip stops; only then does noseOpened take the
                // requested value and the end sound play.
                if (!goModel.animation.IsPlaying(noseAnimationName))
                {
                    noseOpened = OptionA;
                    noseMoving = false;
                    goAudioNose_End.audio.Play();
                    goAudioNose_Loop.audio.Stop();
                }
            }
            else
            {

                if (OptionA)
                {
					// && binds tighter than ||, so opening is refused when Stato is neither
					// ATTERRATOBASE nor ATTERRATOHANGAR, or when any engine is started, or when
					// Velocita exceeds 0.1. The request is reset to false and nothing moves.
					if (Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR || (goEngineManager[0].CurrentEngineState == Engine.EngineState.Started || goEngineManager[1].CurrentEngineState == Engine.EngineState.Started || goEngineManager[2].CurrentEngineState == Engine.EngineState.Started || goEngineManager[3].CurrentEngineState == Engine.EngineState.Started || Velocita > 0.1f ))
                    {
                        InputManager.ActiveInputManager.setAircraftOptionA(false);
                        return;
                    }
                }

                // A fresh travel starts from the far end (1 to open, 0 to close). After a reversal
                // the clip time is kept, so the parts turn back from where they are.
                if(!noseHalfAnimation )
                {
                    AnimationState cockpitObjAnimationState = goModelCockpit.animation[noseAnimationName];
                    goModel.animation[noseAnimationName].normalizedTime = OptionA ? 1.0f : 0.0f;
                    cockpitObjAnimationState.normalizedTime = OptionA ? 1.0f : 0.0f;
                }
                
                AnimationState cockpitObjAnimationState2 = goModelCockpit.animation[noseAnimationName];
                // Negative speed runs the clip toward 0 (open) and positive speed runs it toward 1
                // (closed), at half speed on both models.
                goModel.animation[noseAnimationName].speed = OptionA ? -0.5f : 0.5f;
                cockpitObjAnimationState2.speed = OptionA ? -0.5f : 0.5f;

                goModel.animation.Blend(noseAnimationName);
                goModelCockpit.animation.Blend(noseAnimationName);
                
                noseMoving = true;
                noseHalfAnimation = false;

                goAudioNose_Start.audio.Play();
                goAudioNose_Loop.audio.Play();
            }
        }
        else
        {
            // The request now matches the settled side while a clip is running, so it was reversed
            // mid-travel. Example: opening from closed, OptionA returns to false, noseOpened
            // becomes true with the half flag set, and the next frame starts closing from the
            // current time.
            if (noseMoving)
            {
                noseMoving = false;
                noseOpened = !noseOpened;
                noseHalfAnimation = true;
            }
        }
    }

    /// <summary>
    /// Torna true se il muso è sufficientemente aperto
    /// </summary>
    public bool NoseIsOpened()
    {
        // The half flag keeps this false while a reversal is pending, even though noseOpened is
        // already true.
        return noseOpened && !noseMoving && !noseHalfAnimation;
    }

    /// <summary>
    /// Torna true se il muso è sufficientemente chiuso
    /// </summary>
    public bool NoseIsClosed()
    {
        return !noseOpened && !noseMoving && !noseHalfAnimation;
    }

    /// <summary>
    /// Same state machine as AnimazioneNose, driven by OptionB and OptionBState, without a cockpit
    /// copy.
    /// </summary>
    void AnimazionePedana()
    {
        if (!Master.Replay)
        {
            if (pedanaMoving)
                OptionBState = goModel.animation[pedanaAnimationName].normalizedTime;
            else
                OptionBState = pedanaOpened ? 0 : 1;
        }


        // While the pedana is open or moving, started engines are switched off in the same way as
        // for the nose.
        if (pedanaOpened || pedanaMoving)
        {
            for (int i = 0; i < 4; i++)
                if (goEngineManager[i].CurrentEngineState == Engine.EngineState.Started)
                {
                    InputManager.ActiveInputManager.setEngineSwitch(i, false);
                    (Manager.instance.getControl("1_EngineSwitch" + (i + 1).ToString()) as SingleControlManager_Switch).Checked = false;
                }
        }


        if (pedanaOpened != OptionB)
        {
            if (pedanaMoving)
            {
                if (!goModel.animation.IsPlaying(pedanaAnimationName))
                {
                    pedanaOpened = OptionB;
                    pedanaMoving = false;
                    goAudioPedana_End.audio.Play();
                    goAudioPedana_Loop.audio.Stop();
                }
            }
            else
            {

                if (OptionB)
                {
                    // The opening is refused under the same conditions as the nose, and the
                    // request is reset through setAircraftOptionB.
                    if (Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR || (goEngineManager[0].CurrentEngineState == Engine.EngineState.Started || goEngineManager[1].CurrentEngineState == Engine.EngineState.Started || goEngineManager[2].CurrentEngineState == Engine.EngineState.Started || goEngineManager[3].CurrentEngineState == Engine.EngineState.Started || Velocita > 0.1f))
                    {
                        InputManager.ActiveInputManager.setAircraftOptionB(false);

                        return;
                    }
                }
                if (!pedanaHalfAnimation)
                    goModel.animation[pedanaAnimationName].normalizedTime = OptionB ? 1.0f : 0.0f;

                goModel.animation[pedanaAnimationName].speed = OptionB ? -0.5f : 0.5f;

                goModel.animation.Blend(pedanaAnimationName);

                pedanaMoving = true;
                pedanaHalfAnimation = false;

                goAudioPedana_Start.audio.Play();
                goAudioPedana_Loop.audio.Play();
            }
        }
        else
        {
            // Mid-travel reversal, handled the same way as in AnimazioneNose.
            if (pedanaMoving)
            {
                pedanaMoving = false;
                pedanaOpened = !pedanaOpened;
                pedanaHalfAnimation = true;
            }

        }
    }

    /// <summary>
    /// Torna true se la pedana è sufficientemente aperta
    /// </summary>
    public bool PedanaIsOpened()
    {
        return pedanaOpened && !pedanaMoving && !pedanaHalfAnimation;
    }

    /// <summary>
    /// Torna true se la pedana è sufficientemente chiusa
    /// </summary>
    public bool PedanaIsClosed()
    {
        return !pedanaOpened && !pedanaMoving && !pedanaHalfAnimation;
    }


	/// <summary>
	/// Sentinel so the first SetTail call always writes the AsseV surfaces.
	/// </summary>
	float lastAssetV = -999999;

	protected override void SetAirbrake()
	{
		// AirBrake is scaled to degrees: 1 gives -40, 0 gives 0.
		float targetAirBrakeDegrePosition = -AirBrake * 40;
		
		if (targetAirBrakeDegrePosition != lastAirBrakeAngle)
		{
			
			// Moves toward the target by a deltaTime*2 fraction of the remaining angle each call,
			// then snaps once within 0.01 degrees so the comparison above eventually stops the
			// updates.
			float newLastAirBrakeAngle = Mathf.LerpAngle(lastAirBrakeAngle, targetAirBrakeDegrePosition, Time.deltaTime * 2);
			// al primo passaggio lastAirBrakeAngle non contiene ancora un angolo valido: si assume direttamente la posizione di destinazione
			
			if(lastAirBrakeAngle == 99999)
				newLastAirBrakeAngle = targetAirBrakeDegrePosition;
			
			if (Mathf.Abs(newLastAirBrakeAngle - targetAirBrakeDegrePosition) < 0.01f)
				newLastAirBrakeAngle = targetAirBrakeDegrePosition;
			

			// Only the x rotation of each spoiler is replaced; y and z are kept.
			foreach( GameObject Spoiler in goSpoilersx )
				Spoiler.transform.localEulerAngles = new Vector3(newLastAirBrakeAngle, Spoiler.transform.localEulerAngles.y, Spoiler.transform.localEulerAngles.z);

			
			lastAirBrakeAngle = newLastAirBrakeAngle;
		}
	}

    protected override void SetTail()
    {
        // With AsseH = 0.5 the left angle is -15 and the right is 15, and they are written
        // negated, so the left x becomes 15 and the right x -15.
        aileronLeftAngle = -AsseH * 30;
        aileronRightAngle = AsseH * 30;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);

        // Rudder yaw is -15 degrees per unit of RudderValue and is written on every call.
        float targetRudderAngle = -RudderValue * 15;
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, targetRudderAngle, goRudder.transform.localEulerAngles.z);
        // When AsseV is unchanged, the four AsseV surfaces are skipped; the ailerons and rudder
        // above are still updated.
        if (AsseV == lastAssetV)
            return;
        // All four surfaces take the same pitch of 20 degrees per unit of AsseV.
        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);

        goRudderV2.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2.transform.localEulerAngles.y, goRudderV2.transform.localEulerAngles.z);
        goRudderV2b.transform.localEulerAngles = new Vector3(AsseV * 20, goRudderV2b.transform.localEulerAngles.y, goRudderV2b.transform.localEulerAngles.z);




        lastAssetV = AsseV;
    }

	public override void HideLandingGears()
	{
		// Hides all four wheels and every mesh in goLandingMeshesOn, and clears
		// LandingGearVisible.
		LandingGearVisible = false;
		wheelFront.gameObject.SetActive(false);
		wheelLeft.gameObject.SetActive(false);
		wheelRight.gameObject.SetActive(false);
		wheelBack.gameObject.SetActive(false);
		foreach(GameObject landingGearMeshOn in goLandingMeshesOn)
			landingGearMeshOn.SetActive(false);
	}
	
	public override void ShowLandingGears()
	{
		LandingGearVisible = true;
		// A wheel is shown unless the gear is damaged and that wheel is the one involved; the back
		// wheel is always shown.
		wheelFront.gameObject.SetActive( !( damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Front ) );
		wheelLeft.gameObject.SetActive( !( damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Left ) );
		wheelRight.gameObject.SetActive( !( damageManager.gear.isCurrentyDamaged && damageManager.gearInvolved == DamagesManager.GearInvolved.Right ) );
		wheelBack.gameObject.SetActive(true);

		if (damageManager.gear.isCurrentyDamaged)
        {
            // A damaged right or left gear shifts the back wheel 0.245 along local x toward that
            // side. A damaged front gear moves the front wheel 1.245 up and 1.145 forward.
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;

            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
            {
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
            }
        }
        else
        {
            // Undamaged gear puts both wheels back at their stored positions.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }

		foreach(GameObject landingGearMeshOn in goLandingMeshesOn)
			landingGearMeshOn.SetActive(true);
	}
	
	protected override void RenderInversor()
	{
		for( int i = 0 ; i < 4 ; i++ )
		{
			// Each engine eases toward the inversori value when started, or toward 0 otherwise.
			float currentTargetInversori = inversori;
			if( goEngineManager.engines[i].CurrentEngineState != Engine.EngineState.Started )
				currentTargetInversori = 0;
			
			if( currentTargetInversori != inversorLerpingState[i] )
			{
				// Moves by a deltaTime fraction of the gap, then snaps within 0.01 so the check
				// above stops rewriting the transforms.
				inversorLerpingState[i] = Mathf.Lerp(inversorLerpingState[i], currentTargetInversori, Time.deltaTime);
				
				if (Mathf.Abs(currentTargetInversori - inversorLerpingState[i])  < 0.01f)
                    inversorLerpingState[i] = currentTargetInversori;
				
				// The first 0.2 of travel grows x and y scale from 1 to 1.06, and the remaining
				// 0.8 slides the part forward by up to 1 unit. Example: state 0.1 gives scale 1.03
				// and no translation, while 0.6 gives scale 1.06 and translation 0.5.
				float InversorScale = Mathf.Clamp01( inversorLerpingState[i] / 0.2f ) * 0.06f + 1f;
				float InversorPositiveTranslation = Mathf.Clamp01( ( inversorLerpingState[i] - 0.2f ) / ( 1.0f - 0.2f ) );
				
				InversorsPositive[i].localScale = new Vector3(InversorScale, InversorScale, 1);
				InversorsPositive[i].localPosition = Vector3.forward * InversorPositiveTranslation;
			}
		}
		
	}


    //TargetFlapsPositionIndex has to be checked inside the Update-->Animation
    public override void SetFlaps(float Value)
	{	
		// Maps the flap value to one of five bands at 5, 12.5, 20 and 32.5, e.g. 15 is index 2.
		// StallSpeed falls by 2 per band from 75 to 67, while the two coefficients rise.
		Flaps = Value;
		
		if(Value < 5)
		{
			targetFlapsPositionIndex = 0;

			StallSpeed 		= 75;
			CoefficienteAerodinamica = 120;
			CoefficientePortanzaFlap = 0.0f;
			
		}
		else if (Value >= 5 && Value < 12.5f)
		{
			targetFlapsPositionIndex = 1;

			StallSpeed 		= 73;
			CoefficienteAerodinamica = 125;
			CoefficientePortanzaFlap = 0.0f;
		}
		else if (Value >= 12.5f && Value < 20f)	
		{
			targetFlapsPositionIndex = 2;

			StallSpeed 		= 71;
			CoefficienteAerodinamica = 130;
			CoefficientePortanzaFlap = 0.1f;
			
		}
		else if (Value >= 20 && Value < 32.5f)
		{
			targetFlapsPositionIndex = 3;

			StallSpeed 		= 69;
			CoefficienteAerodinamica = 145;
			CoefficientePortanzaFlap = 0.15f;
		}
		else if (Value >= 32.5f)
		{
			targetFlapsPositionIndex = 4;

			StallSpeed 		= 67;
			CoefficienteAerodinamica = 160;
			CoefficientePortanzaFlap = 0.2f;
			
		}
	}
}
