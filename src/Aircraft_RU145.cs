/*
 * Drives the RU145's moving parts on top of Aircraft: flaps, airbrake spoilers, ailerons and
 * rudders, landing-gear visibility and thrust-reverser panels. SetFlaps only records a target flap
 * index and an aerodynamic coefficient. FixedUpdate later turns the gap between target and current
 * index into a transition clip, played on the exterior model and also on the cockpit model once
 * alignCockpitAnimation has supplied it. The flap state shared by these methods is
 * currenFlapsPositionIndex (treated as not yet initialized while it is -1),
 * targetFlapsPositionIndex, lastFlapsAnimationName and flapsIsMoving. SetAirbrake and
 * RenderInversor ease toward their targets over several calls, while SetTail and the gear methods
 * set transforms directly.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class Aircraft_RU145 : Aircraft
{
    /// <summary>
    /// Cockpit copy of the flap animations, stored by alignCockpitAnimation. Until it is set, the
    /// flap code drives only goModel.
    /// </summary>
    GameObject goModelCockpit;

    protected override void Awake ()
    {
        Debug.Log ("AIRCRAFT AWAKE!");
        base.Awake ();
    }

    /// <summary>
    /// Brings a newly supplied cockpit model to the exterior's flap pose. Before initialization it
    /// samples the static target pose. During a transition it copies the clip's normalizedTime and
    /// speed from goModel and blends, so the cockpit joins mid-move. Otherwise it samples the
    /// static "flaps"+index pose.
    /// </summary>
    public override void alignCockpitAnimation (GameObject animatedModel)
    {
		Debug.Log ("alignCockpitAnimation");
        goModelCockpit = animatedModel;
        if( currenFlapsPositionIndex == -1 ) {
            lastFlapsAnimationName = "flaps"+ targetFlapsPositionIndex.ToString();
            if( goModelCockpit != null ) {
                goModelCockpit.SampleAnimation( goModelCockpit.animation[lastFlapsAnimationName].clip,0.001f);
            }
            return;
        }

        // A reversed transition is copied as it stands: speed -1 and a time counting down toward
        // 0.
        if( flapsIsMoving )
        {
            Debug.Log("Blending flaps"+ currenFlapsPositionIndex.ToString());
            goModelCockpit.animation[lastFlapsAnimationName].normalizedTime = goModel.animation[lastFlapsAnimationName].normalizedTime;
            goModelCockpit.animation[lastFlapsAnimationName].speed = goModel.animation[lastFlapsAnimationName].speed;
            goModelCockpit.animation.Blend(lastFlapsAnimationName);
        }
        else
        {
            Debug.Log("flaps"+ currenFlapsPositionIndex.ToString());
            goModelCockpit.SampleAnimation(goModelCockpit.animation["flaps"+ currenFlapsPositionIndex.ToString()].clip,0.001f);
        }
    }

    /// <summary>
    /// Snaps both models to the static clip for the target index, for example "flaps0", with no
    /// transition and no flap sound. Afterwards current equals target, so FixedUpdate starts no
    /// move.
    /// </summary>
    private void InitializeFlap() {
        currenFlapsPositionIndex = targetFlapsPositionIndex;
        lastFlapsAnimationName = "flaps"+ currenFlapsPositionIndex.ToString();
        goModel.SampleAnimation( goModel.animation[lastFlapsAnimationName].clip,0.001f);
        if( goModelCockpit != null ) {
            goModelCockpit.SampleAnimation( goModelCockpit.animation[lastFlapsAnimationName].clip,0.001f);
        }
        Debug.Log("Init Flaps to :" + lastFlapsAnimationName, goModelCockpit);
        flapsIsMoving = false;
    }
    
    protected override void FixedUpdate ()
    {
        base.FixedUpdate ();

        // Clip names exist only for indexes 0 to 3, so higher targets are clamped before any name
        // is built.
        if(targetFlapsPositionIndex > 3) {
            targetFlapsPositionIndex = 3;
        }

        // The first physics step after the -1 state snaps the flaps instead of animating them.
        if(currenFlapsPositionIndex == -1) {
            InitializeFlap();
        }

        if(targetFlapsPositionIndex != currenFlapsPositionIndex) {
            // A new move starts only after the previous transition clip has stopped. A target
            // change made mid-move waits until then.
            if (lastFlapsAnimationName == null||!goModel.animation.IsPlaying(lastFlapsAnimationName))
            {
                flapsIsMoving = true;
                goAudioFlap_Start.audio.Play();
                goAudioFlap_Loop.audio.Play();
                // Each transition clip is named lower index then higher index. Current 1 and
                // target 3 plays "flaps13" forward from normalizedTime 0.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex) {
                    lastFlapsAnimationName = "flaps"+ currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 0;
                    goModel.animation[lastFlapsAnimationName].speed = 1;
                    goModel.animation.Blend(lastFlapsAnimationName);
                    if( goModelCockpit != null ) {
                        goModelCockpit.animation[lastFlapsAnimationName].normalizedTime = 0;
                        goModelCockpit.animation[lastFlapsAnimationName].speed = 1;
                        goModelCockpit.animation.Blend(lastFlapsAnimationName);
                    }
                    Debug.Log("Move Flaps to :" + lastFlapsAnimationName, goModelCockpit);
                } else if (targetFlapsPositionIndex < currenFlapsPositionIndex) {
                    lastFlapsAnimationName = "flaps"+ targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 1;
                    goModel.animation[lastFlapsAnimationName].speed = -1;
                    goModel.animation.Blend(lastFlapsAnimationName);
                    if( goModelCockpit != null ) {
                        goModelCockpit.animation[lastFlapsAnimationName].normalizedTime = 1;
                        goModelCockpit.animation[lastFlapsAnimationName].speed = -1;
                        goModelCockpit.animation.Blend(lastFlapsAnimationName);
                    }
                    Debug.Log("Move Flaps Reverse to :" + lastFlapsAnimationName, goModelCockpit);
                }
                // Current is updated as soon as the move starts, so later steps see no difference
                // and do not restart the clip.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }
        // Completion is detected by the loop sound still running after the clip has stopped. The
        // end sound plays and flapsIsMoving clears.
        if (goAudioFlap_Loop.audio.isPlaying && !goModel.animation.IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.audio.Stop();
            goAudioFlap_End.audio.Play();
            flapsIsMoving = false;
        }
    }

    /// <summary>
    /// 99999 is a sentinel meaning no spoiler angle has been applied yet.
    /// </summary>
    float lastAirBrakeAngle = 99999;
    /// <summary>
    /// Eases the spoilers toward -40 degrees times AirBrake. With AirBrake 1 the target is -40. The
    /// angle is only rewritten while it differs from the last applied value.
    /// </summary>
    protected override void SetAirbrake ()
    {
        float targetAngle =  -AirBrake * 40f;
        if( targetAngle != lastAirBrakeAngle ) {
            float angle =  Mathf.LerpAngle( lastAirBrakeAngle,targetAngle, Time.deltaTime*2 );
            // The first call jumps straight to the target instead of interpolating from the
            // sentinel.
            if( lastAirBrakeAngle == 99999 ) {
                angle = targetAngle;
            }

            // Within 0.01 degree the value is snapped, so the inequality check eventually stops
            // further updates.
            if( Mathf.Abs( angle - targetAngle) < 0.01f ) {
                angle = targetAngle;
            }
            foreach( GameObject spoiler in goSpoilersy) {
                spoiler.transform.localEulerAngles = new Vector3(spoiler.transform.localEulerAngles.x,angle,spoiler.transform.localEulerAngles.z);
            }

            // This second group rotates the opposite way, mirroring the spoilers in goSpoilersy.
            foreach( GameObject spoiler in goSpoilersym) {
                spoiler.transform.localEulerAngles = new Vector3(spoiler.transform.localEulerAngles.x,-angle,spoiler.transform.localEulerAngles.z);
            }
            lastAirBrakeAngle = angle;
        }
    }

    /// <summary>
    /// Sets control-surface rotations from the stick axes, 15 degrees per unit of input.
    /// </summary>
    protected override void SetTail ()
    {
        // Mixes the roll and pitch axes into each aileron. AsseH 1 with AsseV 0 gives left -15 and
        // right 15, applied negated on X.
        if(AileronRudder) {
            aileronLeftAngle = -AsseH*15-AsseV*15;
            aileronRightAngle = -AsseV*15+AsseH*15;
        }
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle,goAileronLeft.transform.localEulerAngles.y,goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle,goAileronRight.transform.localEulerAngles.y,goAileronRight.transform.localEulerAngles.z);

        float targetRudderAngle = -RudderValue*15;
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, targetRudderAngle, goRudder.transform.localEulerAngles.z);

        // goRudderV and goRudderVb follow the left and right aileron angles rather than
        // RudderValue.
        goRudderV.transform.localEulerAngles = new Vector3(-aileronLeftAngle,goRudderV.transform.localEulerAngles.y,goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(-aileronRightAngle,goRudderVb.transform.localEulerAngles.y,goRudderVb.transform.localEulerAngles.z);        
    }

    /// <summary>
    /// Hides all four wheels and every mesh in goLandingMeshesOn and clears LandingGearVisible.
    /// </summary>
    public override void HideLandingGears ()
    {      
        LandingGearVisible = false;
        wheelFront.gameObject.SetActive(false);             
        wheelLeft.gameObject.SetActive(false);
        wheelRight.gameObject.SetActive(false);
        wheelBack.gameObject.SetActive(false);
        foreach (GameObject go in goLandingMeshesOn) {
            go.SetActive(false);    
        }
    }

    public override void ShowLandingGears ()
    {
        LandingGearVisible = true;
        // A front, left or right wheel stays hidden only when the gear is damaged and that wheel
        // is the one named by gearInvolved.
        wheelFront.gameObject.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);        
        wheelLeft.gameObject.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRight.gameObject.SetActive(!damageManager.gear.isCurrentyDamaged || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        // The back wheel is always shown. On a damaged left or right side it is shifted 0.245
        // units toward that side instead.
        wheelBack.gameObject.SetActive(true);


        if( damageManager.gear.isCurrentyDamaged) {
            if( damageManager.gearInvolved == DamagesManager.GearInvolved.Right) {
                wheelBack.transform.localPosition = wheelBackPosition+Vector3.right*0.245f;
            } else  if( damageManager.gearInvolved == DamagesManager.GearInvolved.Left) {
                wheelBack.transform.localPosition = wheelBackPosition-Vector3.right*0.245f;
            }

            if( damageManager.gearInvolved == DamagesManager.GearInvolved.Front) {
                // A damaged front gear is drawn moved 1.245 up and 1.145 forward from its stored
                // position.
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up*1.245f + Vector3.forward*1.145f;
            }
        } else {
            // Undamaged gear is reset to the stored wheelBackPosition and wheelFrontPosition.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }
 
        foreach (GameObject go in goLandingMeshesOn) {

            go.SetActive(true);
        }
    }


    /// <summary>
    /// Maps the flap value to a clip index and a coefficient that falls as flaps extend. Value 30
    /// gives index 2 and coefficient 22. Value 40 or more gives index 3 and 19.
    /// </summary>
    public override void SetFlaps (float Value)
    {
        Flaps = Value;

        if (Value < 5)
        {
            targetFlapsPositionIndex = 0;
            CoefficienteAerodinamica = 32;
        }
        else if (Value >= 10 && Value < 25)
        {
            targetFlapsPositionIndex = 1;
            CoefficienteAerodinamica = 26;
        }
        else if (Value >= 25 && Value < 40)
        {
            targetFlapsPositionIndex = 2;
            CoefficienteAerodinamica = 22;
        }
        else if (Value >= 40)
        {
            targetFlapsPositionIndex = 3;
            CoefficienteAerodinamica = 19;
        }
    }

    /// <summary>
    /// Switches straight to the INVOLO state whenever this is called.
    /// </summary>
    protected override void UpdateDecollo ()
    {
        Stato = eAereoState.INVOLO;
    }

    /// <summary>
    /// Eases each of the four engines' reverser panels toward its own target. A non-started engine
    /// has target 0. In ATTERRAGGIO only engines 1 and 2 deploy, at 70 percent. With inversori 1
    /// they settle at 0.7, or 28 degrees.
    /// </summary>
    protected override void RenderInversor ()
    {
        for (int i = 0; i < 4; i++) {
			
            float targetInversor = inversori;
            if (goEngineManager.engines [i].CurrentEngineState != Engine.EngineState.Started) {
                targetInversor = 0;
            }

            if( Stato == eAereoState.ATTERRAGGIO ) {
                if (i == 1 || i == 2) {
                    targetInversor = targetInversor * 0.7f;
                } else {
                    targetInversor = 0;
                }
            }
			
            // Interpolates by Time.deltaTime and snaps within 0.01. The paired transforms are only
            // rewritten while they are still moving.
            if (targetInversor != inversorLerpingState [i]) {
				
                inversorLerpingState [i] = Mathf.Lerp (inversorLerpingState [i], targetInversor, Time.deltaTime);
				
                if (Mathf.Abs (targetInversor - inversorLerpingState [i]) < 0.01) {
                    inversorLerpingState [i] = targetInversor;
                }
				
                // The negative and positive panels rotate by opposite angles on X, up to 40
                // degrees at full deployment.
                InversorsNegative [i].localEulerAngles = -Vector3.right * 40 * inversorLerpingState [i];
                InversorsPositive [i].localEulerAngles = Vector3.right * 40 * inversorLerpingState [i];
            }
        }
    }

    /// <summary>
    /// Also allows reversers in the ATTERRAGGIO state when Velocita is above 332, whatever the base
    /// class decides.
    /// </summary>
    public override bool canUseInversor ()
    {
     
        return base.canUseInversor() || (Stato == eAereoState.ATTERRAGGIO && Velocita > 332);
    }
}
