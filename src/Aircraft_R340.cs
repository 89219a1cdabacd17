/*
 * An aircraft type that drives its own flap, spoiler, control surface and landing gear visuals
 * from the base Aircraft inputs. Flaps move by blending animation clips named from the current and
 * target positions, with start, loop and end sounds. Spoilers ease toward an angle set by
 * AirBrake. When shown, the landing gear hides or shifts wheels according to the damage manager's
 * gear state.
 */
using UnityEngine;

public class Aircraft_R340 : Aircraft
{
    /// <summary>
    /// The sentinel 99999 means no spoiler angle has been applied yet, so the first SetAirbrake
    /// snaps straight to the target.
    /// </summary>
    private float lastAirBrakeAngle = 99999f;

    #region Unity Methods
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
        // An index of -1 means no flap position has been applied yet. The clip "flapsN" is played
        // from its start at speed 3 to reach the target quickly.
        if (currenFlapsPositionIndex == -1)
        {
            currenFlapsPositionIndex = targetFlapsPositionIndex;

            lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString();
            goModel.animation[lastFlapsAnimationName].normalizedTime = 0f;
            goModel.animation[lastFlapsAnimationName].speed = 3f;
            goModel.animation.Blend(lastFlapsAnimationName);
        }

        if (targetFlapsPositionIndex != currenFlapsPositionIndex)
        {
            // A new transition starts only after the previous clip has finished. A target set
            // mid-move waits until then.
            if (lastFlapsAnimationName == null || !goModel.animation.IsPlaying(lastFlapsAnimationName))
            {
                goAudioFlap_Start.audio.Play();
                goAudioFlap_Loop.audio.Play();

                // The clip name always lists the lower index first. Going from 0 to 2 plays
                // "flaps02" forward, while going from 2 to 0 plays "flaps02" backward from
                // normalizedTime 1 at speed -1.
                if (targetFlapsPositionIndex > currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + currenFlapsPositionIndex.ToString() + targetFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 0f;
                    goModel.animation[lastFlapsAnimationName].speed = 1f;
                    goModel.animation.Blend(lastFlapsAnimationName);
                }
                else if (targetFlapsPositionIndex < currenFlapsPositionIndex)
                {
                    lastFlapsAnimationName = "flaps" + targetFlapsPositionIndex.ToString() + currenFlapsPositionIndex.ToString();
                    goModel.animation[lastFlapsAnimationName].normalizedTime = 1f;
                    goModel.animation[lastFlapsAnimationName].speed = -1f;
                    goModel.animation.Blend(lastFlapsAnimationName);
                }

                // The current index is updated when the clip starts, not when it ends.
                currenFlapsPositionIndex = targetFlapsPositionIndex;
            }
        }

        // Once the flap clip ends, the loop sound is swapped for the end sound.
        if (goAudioFlap_Loop.audio.isPlaying && !goModel.animation.IsPlaying(lastFlapsAnimationName))
        {
            goAudioFlap_Loop.audio.Stop();
            goAudioFlap_End.audio.Play();
        }
    }
    #endregion

    #region Animator
    protected override void SetAirbrake()
    {
        // The target is 40 degrees per unit of AirBrake, so an AirBrake of 1 gives -40.
        float from = -AirBrake * 40f;

        if (from != lastAirBrakeAngle)
        {
            // Each call covers 2*deltaTime of the remaining gap. Within 0.01 of the target the
            // angle snaps to it, so the inequality check above stops further updates.
            float angle = Mathf.LerpAngle(lastAirBrakeAngle, from, Time.deltaTime * 2);
            if (lastAirBrakeAngle == 99999f)
                angle = from;
            if (Mathf.Abs(angle - from) < 0.01f)
                angle = from;

            foreach (GameObject goSpoiler in goSpoilersx)
                goSpoiler.transform.localEulerAngles = new Vector3(angle, goSpoiler.transform.localEulerAngles.y, goSpoiler.transform.localEulerAngles.z);

            lastAirBrakeAngle = angle;
        }
    }

    protected override void SetTail()
    {
        // An AsseH of 0.5 gives -15 for the left aileron and 15 for the right. Both are applied
        // negated, so the two ailerons tilt opposite ways.
        this.aileronLeftAngle = -AsseH * 30f;
        this.aileronRightAngle = AsseH * 30f;

        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, goAileronLeft.transform.localEulerAngles.y, goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle, goAileronRight.transform.localEulerAngles.y, goAileronRight.transform.localEulerAngles.z);
        // The rudder yaws up to 15 degrees against RudderValue. goRudderV and goRudderVb both
        // pitch by AsseV times 20.
        float from = -RudderValue * 15f;
        goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x, from, goRudder.transform.localEulerAngles.z);

        goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20f, goRudderV.transform.localEulerAngles.y, goRudderV.transform.localEulerAngles.z);
        goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20f, goRudderVb.transform.localEulerAngles.y, goRudderVb.transform.localEulerAngles.z);
    }
    #endregion

    #region LandingGear
    public override void HideLandingGears()
    {
        LandingGearVisible = false;

        // All four wheels and the gear meshes are turned off together.
        wheelFront.gameObject.SetActive(false);
        wheelLeft.gameObject.SetActive(false);
        wheelRight.gameObject.SetActive(false);
        wheelBack.gameObject.SetActive(false);

        foreach (GameObject go in goLandingMeshesOn)
            go.SetActive(false);
    }

    public override void ShowLandingGears()
    {
        LandingGearVisible = true;

        // A wheel stays hidden only when the gear is damaged and that wheel is the one involved.
        // The back wheel is always shown.
        wheelFront.gameObject.SetActive(damageManager.gear.isCurrentyDamaged == false || damageManager.gearInvolved != DamagesManager.GearInvolved.Front);
        wheelLeft.gameObject.SetActive(damageManager.gear.isCurrentyDamaged == false || damageManager.gearInvolved != DamagesManager.GearInvolved.Left);
        wheelRight.gameObject.SetActive(damageManager.gear.isCurrentyDamaged == false || damageManager.gearInvolved != DamagesManager.GearInvolved.Right);
        wheelBack.gameObject.SetActive(true);

        if (damageManager.gear.isCurrentyDamaged)
        {

            // With right or left damage, the back wheel shifts 0.245 sideways toward the damaged
            // side. With front damage, the front wheel moves 1.245 up and 1.145 forward.
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Right)
                wheelBack.transform.localPosition = wheelBackPosition + Vector3.right * 0.245f;
            else if (damageManager.gearInvolved == DamagesManager.GearInvolved.Left)
                wheelBack.transform.localPosition = wheelBackPosition - Vector3.right * 0.245f;
            if (damageManager.gearInvolved == DamagesManager.GearInvolved.Front)
                wheelFront.transform.localPosition = wheelFrontPosition + Vector3.up * 1.245f + Vector3.forward * 1.145f;
        }
        else
        {
            // Without damage, both wheels return to their stored positions.
            wheelBack.transform.localPosition = wheelBackPosition;
            wheelFront.transform.localPosition = wheelFrontPosition;
        }

        foreach (GameObject go in goLandingMeshesOn)
            go.SetActive(true);
    }
    #endregion
}
