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

	private bool gearsOn = true;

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

	public AircraftAnimationMenu()
	{
	}

	private void Start()
	{
		this.nexttime = Time.time + 8f;
		this.nextTimeGuide = Time.time + 2f;
	}

	private void Update()
	{
		Transform[] array = this.engines;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			transform.Rotate(Vector3.forward * Time.deltaTime * 360f);
		}
		if (this.rudder.localEulerAngles.y != this.rudderTarget)
		{
			float num = Mathf.LerpAngle(this.rudder.localEulerAngles.y, this.rudderTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(num - this.rudderTarget) < 0.1f)
			{
				num = this.rudderTarget;
			}
			this.rudder.localEulerAngles = Vector3.up * num;
		}
		if (this.elevatorA.localEulerAngles.x != this.elevatorTarget)
		{
			float num2 = Mathf.LerpAngle(this.elevatorA.localEulerAngles.x, this.elevatorTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(num2 - this.elevatorTarget) < 0.1f)
			{
				num2 = this.elevatorTarget;
			}
			this.elevatorA.localEulerAngles = Vector3.right * num2;
			this.elevatorB.localEulerAngles = Vector3.right * num2;
		}
		if (this.ailA.localEulerAngles.x != this.ailTarget)
		{
			float num3 = Mathf.LerpAngle(this.ailA.localEulerAngles.x, this.ailTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(num3 - this.ailTarget) < 0.1f)
			{
				num3 = this.ailTarget;
			}
			this.ailA.localEulerAngles = Vector3.right * num3;
			this.ailB.localEulerAngles = -Vector3.right * num3;
		}
		if (this.freni[0].localEulerAngles.x != this.freniTarget)
		{
			float num4 = Mathf.LerpAngle(this.freni[0].localEulerAngles.x, this.freniTarget, Time.deltaTime * 4f);
			if (Mathf.Abs(num4 - this.freniTarget) < 0.1f)
			{
				num4 = this.freniTarget;
			}
			Transform[] array2 = this.freni;
			for (int j = 0; j < array2.Length; j++)
			{
				Transform transform2 = array2[j];
				transform2.localEulerAngles = Vector3.right * num4;
			}
		}
		if (Time.time > this.nextTimeGuide)
		{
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
				string[] array3 = this.gears;
				for (int k = 0; k < array3.Length; k++)
				{
					string anim = array3[k];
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
		GameObject gameObject = base.gameObject;
		if (verso)
		{
			gameObject.SampleAnimation(gameObject.animation[anim].clip, 0f);
			gameObject.animation[anim].normalizedTime = 0f;
			gameObject.animation[anim].speed = 1f;
			gameObject.animation.Blend(anim);
		}
		else
		{
			gameObject.SampleAnimation(base.animation[anim].clip, gameObject.animation[anim].clip.length);
			gameObject.animation[anim].normalizedTime = 1f;
			gameObject.animation[anim].speed = -1f;
			gameObject.animation.Blend(anim);
		}
	}
}
