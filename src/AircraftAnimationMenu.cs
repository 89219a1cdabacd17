/*
 * Animates an aircraft model with no player input. Each frame the engine transforms spin, and the
 * rudder, elevators, ailerons and airbrakes ease toward target angles. Two timers set in Start
 * schedule new random targets (first after 2 s, then every 1.6–2.4 s) and random gear and flap
 * toggles (first after 8 s, then every 15 s). The toggles call goAnimation, which plays a named
 * Animation clip forward or in reverse.
 */
using System;
using UnityEngine;

public class AircraftAnimationMenu : MonoBehaviour
{
	private string[] gears = new string[]
	{
		"gear_f",
		"gear_c",
		"gear_r",
		"gear_l"
	};

	/// <summary>
	/// Passed to goAnimation as the direction and then flipped, so the first gear toggle plays
	/// forward and later ones alternate.
	/// </summary>
	private bool gearsOn = true;

	/// <summary>
	/// Starts false, so the first flaps toggle plays its clip in reverse.
	/// </summary>
	private bool flapsOn;

	private float nexttime;

	public Transform rudder;

	private float rudderTarget;

	public Transform elevatorA;

	public Transform elevatorB;

	private float elevatorTarget;

	public Transform ailA;

	public Transform ailB;

	private float ailTarget;

	public Transform[] freni;

	private float freniTarget;

	public Transform[] engines;

	private float nextTimeGuide;

	private void Start()
	{
		this.nexttime = Time.time + 8f;
		this.nextTimeGuide = Time.time + 2f;
	}

	private void Update()
	{
		foreach (Transform engine in this.engines)
		{
			// A full 360 degrees per second about the local forward axis, independent of frame
			// rate.
			engine.Rotate(Vector3.forward * Time.deltaTime * 360f);
		}
		if (this.rudder.localEulerAngles.y != this.rudderTarget)
		{
			// With t = 4 × deltaTime (about 0.067 at 60 fps), a move from 0 toward 20 covers about
			// 1.3 degrees in the first frame, and each later step covers a share of what remains.
			float rudderAngle = Mathf.LerpAngle(this.rudder.localEulerAngles.y, this.rudderTarget, Time.deltaTime * 4f);
			// The approach only nears the target, so within 0.1 degree it snaps to the target
			// exactly.
			if (Mathf.Abs(rudderAngle - this.rudderTarget) < 0.1f)
			{
				rudderAngle = this.rudderTarget;
			}
			// Setting only the y component resets the rudder's local x and z angles to zero.
			this.rudder.localEulerAngles = Vector3.up * rudderAngle;
		}
		if (this.elevatorA.localEulerAngles.x != this.elevatorTarget)
		{
			float elevatorAngle = Mathf.LerpAngle(this.elevatorA.localEulerAngles.x, this.elevatorTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(elevatorAngle - this.elevatorTarget) < 0.1f)
			{
				elevatorAngle = this.elevatorTarget;
			}
			this.elevatorA.localEulerAngles = Vector3.right * elevatorAngle;
			// Both elevators take the angle read from elevatorA, so B always mirrors A's progress.
			this.elevatorB.localEulerAngles = Vector3.right * elevatorAngle;
		}
		if (this.ailA.localEulerAngles.x != this.ailTarget)
		{
			float aileronAngle = Mathf.LerpAngle(this.ailA.localEulerAngles.x, this.ailTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(aileronAngle - this.ailTarget) < 0.1f)
			{
				aileronAngle = this.ailTarget;
			}
			this.ailA.localEulerAngles = Vector3.right * aileronAngle;
			// The negated angle makes the two ailerons deflect in opposite directions.
			this.ailB.localEulerAngles = -Vector3.right * aileronAngle;
		}
		// The first airbrake's angle drives the whole array, so freni must hold at least one
		// element.
		if (this.freni[0].localEulerAngles.x != this.freniTarget)
		{
			float airbrakeAngle = Mathf.LerpAngle(this.freni[0].localEulerAngles.x, this.freniTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(airbrakeAngle - this.freniTarget) < 0.1f)
			{
				airbrakeAngle = this.freniTarget;
			}
			foreach (Transform airbrake in this.freni)
			{
				airbrake.localEulerAngles = Vector3.right * airbrakeAngle;
			}
		}
		if (Time.time > this.nextTimeGuide)
		{
			// Random.Range(0, 100) returns an integer from 0 to 99, so > 50 gives a 49% chance and
			// > 30 gives a 69% chance.
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				this.rudderTarget = UnityEngine.Random.Range(-25f, 25f);
			}
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				this.elevatorTarget = UnityEngine.Random.Range(-15f, 15f);
			}
			if (UnityEngine.Random.Range(0, 100) > 30)
			{
				this.ailTarget = UnityEngine.Random.Range(-35f, 35f);
			}
			if (UnityEngine.Random.Range(0, 100) > 30)
			{
				// Deployed airbrakes, with a negative target, retract to 0; otherwise they deploy
				// to between -45 and -5 degrees.
				if (this.freniTarget < 0f)
				{
					this.freniTarget = 0f;
				}
				else
				{
					this.freniTarget = UnityEngine.Random.Range(-45f, -5f);
				}
			}
			this.nextTimeGuide = Time.time + UnityEngine.Random.Range(1.6f, 2.4f);
		}
		if (Time.time > this.nexttime)
		{
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				foreach (string anim in this.gears)
				{
					this.goAnimation(anim, this.gearsOn);
				}
				this.gearsOn = !this.gearsOn;
			}
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				this.goAnimation("flaps", this.flapsOn);
				this.flapsOn = !this.flapsOn;
			}
			this.nexttime = Time.time + 15f;
		}
	}

	private void goAnimation(string anim, bool verso)
	{
		if (verso)
		{
			gameObject.SampleAnimation(gameObject.animation[anim].clip, 0f);
			gameObject.animation[anim].normalizedTime = 0f;
			gameObject.animation[anim].speed = 1f;
			// Blend fades the clip in without stopping other clips, so all four gear clips run
			// together.
			gameObject.animation.Blend(anim);
		}
		else
		{
			// Sampling at the clip's length poses the model at the end before it plays backward at
			// speed -1 from normalizedTime 1.
			gameObject.SampleAnimation(base.animation[anim].clip, gameObject.animation[anim].clip.length);
			gameObject.animation[anim].normalizedTime = 1f;
			gameObject.animation[anim].speed = -1f;
			gameObject.animation.Blend(anim);
		}
	}
}
