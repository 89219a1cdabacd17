/*
 * Tracks fuel in a left and right tank, each holding half of FuelCapacity, and turns the levels
 * into aircraft mass, a sideways centre-of-mass shift and simulated tank pressures. Callers drive
 * it each frame: FuelMove shifts fuel between tanks, Defuel dumps it, NotifyRefuelZone runs the
 * refuel countdown and fill, and Consume burns fuel by engine power and rebuilds PSI targets from
 * flags the other calls set. UpdateEvery, the base class hook override, writes the resulting mass
 * and centre of mass into the rigidbody.
 */
using UnityEngine;

public class FuelManager : UpdateEveryBase
{
	public enum TankPosition
	{
		Left,
		Right
	}

	public enum RefuelStateEnum
	{
		NonInZone,
		InZoneButEngineOn,
		InZoneStarting,
		InZoneRefueling,
		InZoneRefuelComplete
	}

	/// <summary>
	/// Baseline tank pressure; the same 0.765 is written as literals in the PSI initialisers and in
	/// Consume.
	/// </summary>
	private const float normalPSI = 0.765f;

	/// <summary>
	/// Seconds spent in a refuel zone with engines off before fuel flows; NotifyRefuelZone uses the
	/// literal 6 for this countdown.
	/// </summary>
	private const int REFUEL_TIME_FOR_ACTIVATION = 6;

	/// <summary>
	/// Largest sideways centre-of-mass offset, reached when one tank is full and the other empty.
	/// </summary>
	public float maxXAxisSbalance = 2f;

	private float originalMass;

	public float extraMass;

	/// <summary>
	/// Total for both tanks; each tank's limit is half of this.
	/// </summary>
	public float FuelCapacity = 147800f;

	/// <summary>
	/// Mass added to the rigidbody at full tanks, scaled linearly by fill.
	/// </summary>
	public float FuelMaxWeight = 50000f;

	public float consumeFactor = 2.73f;

	public float leftQuantity;

	public float rightQuantity;

	[HideInInspector]
	public float leftPSI = 0.765f;

	[HideInInspector]
	public float rightPSI = 0.765f;

	public float fuelMoveVelocity = 750f;

	public Transform centerOfMass;

	public Rigidbody aircraftRigidBody;

	public float defuelVelocity = 800f;

	private Aircraft aircraft;

	public AudioSource fuelMoveAudio;

	private bool leftDefuelValue;

	private bool rightDefuelValue;

	public DefuelEffect leftDefuel;

	public DefuelEffect rightDefuel;

	/// <summary>
	/// True only while fuel is flowing in a zone; Consume raises both PSI targets while it is set.
	/// </summary>
	private bool isRefueling;

	/// <summary>
	/// Countdown from 6 seconds, reset to 6 when the aircraft leaves the zone, the tanks are nearly
	/// full or an engine is on.
	/// </summary>
	private float refuelTimeLeftForStart;

	private RefuelStateEnum refuelState;

	public RefuelStateEnum RefuelState
	{
		get
		{
			return this.refuelState;
		}
	}

	public int RefuelTimeLeftToStart
	{
		get
		{
			return (int)this.refuelTimeLeftForStart;
		}
	}

	/// <summary>
	/// Truncates total fill to a whole percent: 73900 + 36950 of 147800 gives 75.
	/// </summary>
	public int RefuelPercentage
	{
		get
		{
			return (int)((this.leftQuantity + this.rightQuantity) / this.FuelCapacity * 100f);
		}
	}

    /// <summary>
    /// Starts both tanks full and records the fuel-free rigidbody mass that UpdateEvery adds fuel
    /// mass onto; SetInitialQuantity can override the fill afterwards.
    /// </summary>
    private void Awake()
    {
        this.rightQuantity = (this.leftQuantity = this.FuelCapacity / 2f);
        this.originalMass = this.aircraftRigidBody.mass;
        this.aircraft = this.aircraftRigidBody.GetComponent<Aircraft>();
    }

    /// <summary>
    /// Takes per-tank fractions of a full tank: left = 0.5 gives 36950 with the default capacity.
    /// </summary>
    public void SetInitialQuantity(float left, float right)
	{
		this.leftQuantity = left * this.FuelCapacity / 2f;
		this.rightQuantity = right * this.FuelCapacity / 2f;
	}

	/// <summary>
	/// Moves fuel at fuelMoveVelocity × |move| per second, positive from left to right and negative
	/// from right to left, limited by what the source holds and the room in the destination; the
	/// pump sound follows |move| in volume and pitch.
	/// </summary>
	public void FuelMove(float move)
	{
		float moved = this.fuelMoveVelocity * Mathf.Abs(move) * Time.deltaTime;
		if (moved > 0f)
		{
			this.fuelMoveAudio.volume = Mathf.Lerp(this.fuelMoveAudio.volume, Mathf.Abs(move), Time.deltaTime);
			this.fuelMoveAudio.pitch = Mathf.Lerp(this.fuelMoveAudio.pitch, 0.6f + Mathf.Abs(move) * 0.4f, Time.deltaTime);
			this.fuelMoveAudio.pan = move * 0.2f;
			if (!this.fuelMoveAudio.isPlaying)
			{
				this.fuelMoveAudio.Play();
			}
			if (move > 0f)
			{
				if (moved > this.leftQuantity)
				{
					moved = this.leftQuantity;
				}
				// Stops the receiving tank at half capacity; with defaults and the right tank at
				// 73890, a 15-unit move becomes 10.
				if (moved + this.rightQuantity > this.FuelCapacity / 2f)
				{
					moved = this.FuelCapacity / 2f - this.rightQuantity;
				}
				this.leftQuantity -= moved;
				this.rightQuantity += moved;
			}
			else if (move < 0f)
			{
				if (moved > this.rightQuantity)
				{
					moved = this.rightQuantity;
				}
				if (moved + this.leftQuantity > this.FuelCapacity / 2f)
				{
					moved = this.FuelCapacity / 2f - this.leftQuantity;
				}
				this.rightQuantity -= moved;
				this.leftQuantity += moved;
			}
		}
		else if (this.fuelMoveAudio.isPlaying)
		{
			// With no transfer the sound fades and stops once volume drops under 0.01, so it never
			// cuts off abruptly.
			this.fuelMoveAudio.volume = Mathf.Lerp(this.fuelMoveAudio.volume, 0f, Time.deltaTime);
			this.fuelMoveAudio.pitch = Mathf.Lerp(this.fuelMoveAudio.pitch, 0.6f, Time.deltaTime);
			this.fuelMoveAudio.pan = 0f;
			if (this.fuelMoveAudio.volume < 0.01f)
			{
				this.fuelMoveAudio.Stop();
			}
		}
	}

	/// <summary>
	/// Stores the dump flags for Consume's PSI targets even when a tank is already empty, then
	/// drains each selected non-empty tank at defuelVelocity times the rate from that side's
	/// DefuelEffect.
	/// </summary>
	public void Defuel(bool left, bool right)
	{
		this.leftDefuelValue = left;
		this.rightDefuelValue = right;
		if (left && this.leftQuantity > 0f)
		{
			float leftRate = this.leftDefuel.Defuel();
			this.leftQuantity = Mathf.Clamp(this.leftQuantity - this.defuelVelocity * Time.deltaTime * leftRate, 0f, this.FuelCapacity);
		}
		if (right && this.rightQuantity > 0f)
		{
			float rightRate = this.rightDefuel.Defuel();
			this.rightQuantity = Mathf.Clamp(this.rightQuantity - this.defuelVelocity * Time.deltaTime * rightRate, 0f, this.FuelCapacity);
		}
	}

	/// <summary>
	/// Expects a call every frame; branch order sets priority: out of zone, then above 98% total
	/// fill, then any engine running, then the countdown, and only then filling.
	/// </summary>
	public void NotifyRefuelZone(bool refuelZone)
	{
		if (!refuelZone)
		{
			this.isRefueling = false;
			this.refuelTimeLeftForStart = 6f;
			this.refuelState = RefuelStateEnum.NonInZone;
		}
		else if (this.rightQuantity + this.leftQuantity > this.FuelCapacity * 0.98f)
		{
			this.isRefueling = false;
			this.refuelTimeLeftForStart = 6f;
			this.refuelState = RefuelStateEnum.InZoneRefuelComplete;
		}
		else
		{
			// An engine that is Started, Fired or has its switch on counts as running and blocks
			// refuelling.
			bool enginesOff = true;
			foreach (Engine engine in Level.ActiveLevel.ActiveAircraft.goEngineManager.engines)
			{
				if (engine.state == Engine.EngineState.Started || engine.state == Engine.EngineState.Fired || engine.EngineSwitch)
				{
					enginesOff = false;
					break;
				}
			}
			if (!enginesOff)
			{
				this.isRefueling = false;
				this.refuelTimeLeftForStart = 6f;
				this.refuelState = RefuelStateEnum.InZoneButEngineOn;
			}
			else if (this.refuelTimeLeftForStart > 0f)
			{
				this.isRefueling = false;
				// Counts down by frame time; once it reaches 0 the next call falls through to
				// filling.
				this.refuelTimeLeftForStart = Mathf.Clamp(this.refuelTimeLeftForStart - Time.deltaTime, 0f, 6f);
				this.refuelState = RefuelStateEnum.InZoneStarting;
			}
			else
			{
				// Each tank fills at defuelVelocity per second up to half capacity; if both are
				// already full the state becomes complete.
				this.isRefueling = false;
				if (this.leftQuantity < this.FuelCapacity / 2f)
				{
					this.isRefueling = true;
					this.leftQuantity = Mathf.Clamp(this.leftQuantity + this.defuelVelocity * Time.deltaTime, 0f, this.FuelCapacity / 2f);
				}
				if (this.rightQuantity < this.FuelCapacity / 2f)
				{
					this.isRefueling = true;
					this.rightQuantity = Mathf.Clamp(this.rightQuantity + this.defuelVelocity * Time.deltaTime, 0f, this.FuelCapacity / 2f);
				}
				if (this.isRefueling)
				{
					this.refuelState = RefuelStateEnum.InZoneRefueling;
				}
				else
				{
					this.refuelState = RefuelStateEnum.InZoneRefuelComplete;
				}
			}
		}
	}

	/// <summary>
	/// Burns consumeFactor per second split across tanks by each side's power, then builds PSI
	/// targets from 0.765: ±0.124 while transferring (right up for positive FuelMoveValue), -0.397
	/// for a damaged tank that also leaks at half defuelVelocity, -0.213 while dumping, +0.113
	/// while refuelling; damaged and dumping left gives 0.155.
	/// </summary>
	public void Consume(EnginesManager.EnginePowerResult powerResult)
	{
		this.leftQuantity = Mathf.Clamp(this.leftQuantity - this.consumeFactor * Time.deltaTime / 2f * powerResult.powerLeft, 0f, this.FuelCapacity);
		this.rightQuantity = Mathf.Clamp(this.rightQuantity - this.consumeFactor * Time.deltaTime / 2f * powerResult.powerRight, 0f, this.FuelCapacity);
		float rightTarget = 0.765f;
		float leftTarget = 0.765f;
		if (this.aircraft.FuelMoveValue != 0f)
		{
			rightTarget += 0.124f * Mathf.Sign(this.aircraft.FuelMoveValue);
			leftTarget -= 0.124f * Mathf.Sign(this.aircraft.FuelMoveValue);
		}
		if (this.aircraft.damageManager.leftTank.isCurrentyDamaged)
		{
			this.leftQuantity = Mathf.Clamp(this.leftQuantity - this.defuelVelocity * Time.deltaTime * 0.5f, 0f, this.FuelCapacity);
			leftTarget -= 0.397f;
		}
		if (this.aircraft.damageManager.rightTank.isCurrentyDamaged)
		{
			this.rightQuantity = Mathf.Clamp(this.rightQuantity - this.defuelVelocity * Time.deltaTime * 0.5f, 0f, this.FuelCapacity);
			rightTarget -= 0.397f;
		}
		if (this.leftDefuelValue)
		{
			leftTarget -= 0.213f;
		}
		if (this.rightDefuelValue)
		{
			rightTarget -= 0.213f;
		}
		if (this.isRefueling)
		{
			leftTarget += 0.113f;
			rightTarget += 0.113f;
		}
		// Pressure approaches its target gradually, closing about deltaTime of the gap per call
		// instead of jumping.
		this.rightPSI = Mathf.Lerp(this.rightPSI, rightTarget, Time.deltaTime);
		this.leftPSI = Mathf.Lerp(this.leftPSI, leftTarget, Time.deltaTime);
	}

	protected override void UpdateEvery()
	{
		// Mass rises linearly with fill: at half fuel it is originalMass + 25000 + extraMass with
		// defaults.
		this.aircraftRigidBody.mass = this.originalMass + this.FuelMaxWeight * ((this.leftQuantity + this.rightQuantity) / this.FuelCapacity) + this.extraMass;
		// Ranges from -1 (left full, right empty) to +1; left 36950 and right 73900 give 0.5,
		// shifting the centre of mass 1 unit right with maxXAxisSbalance 2.
		float imbalance = (0f - this.leftQuantity + this.rightQuantity) / (this.FuelCapacity / 2f);
		this.aircraftRigidBody.centerOfMass = this.centerOfMass.localPosition + Vector3.right * (imbalance * this.maxXAxisSbalance);
	}

	/// <summary>
	/// Ratio against one tank's share, so 1 means that tank is full.
	/// </summary>
	public float getTankRatio(TankPosition pos)
	{
		if (pos == TankPosition.Left)
		{
			return this.leftQuantity / this.FuelCapacity * 2f;
		}
		return this.rightQuantity / this.FuelCapacity * 2f;
	}

	/// <summary>
	/// Overall fill from 0 to 1 across both tanks.
	/// </summary>
	public float getTankRatio()
	{
		return (this.leftQuantity + this.rightQuantity) / this.FuelCapacity;
	}

	/// <summary>
	/// True when the tank ratios differ by more than 0.05, i.e. more than 5% of one tank.
	/// </summary>
	public bool isAsyState
	{
		get
		{
			return Mathf.Abs(this.getTankRatio(TankPosition.Left) - this.getTankRatio(TankPosition.Right)) > 0.05f;
		}
	}
}
