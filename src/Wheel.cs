/*
 * Drives one landing-gear wheel: each frame it applies wear, varies the WheelCollider radius to
 * shake the aircraft, reports ground contact, spins the wheel meshes and tracks a suspension
 * height. Skid, Deflate and OnTerrain start smoke, dust and sound; the last skid and deflate
 * values go into the next recorded replay frame, and SetReplayFrame replays them and builds or
 * removes the detached broken wheel. Broke disables the wheel and spawns a physics copy of its
 * mesh.
 */
using UnityEngine;

public class Wheel : ReplayObject
{
	/// <summary>
	/// When true, each ground contact is reported to the active aircraft's Atterraggio method.
	/// </summary>
	public bool Atterraggio = true;

	/// <summary>
	/// Lowered gradually in Update by the wear pending in brokenFactor.
	/// </summary>
	public float healt = 100f;

	public Transform WheelMesh;

	public Transform WheelRMesh;

	public Transform WheelR2Mesh;

	/// <summary>
	/// Base radius for the collider and the mesh spin rate; the collider radius is halved while
	/// deflation damage is active.
	/// </summary>
	public float WheelRadius;

    public Vector3 BrokeCollider_Center = new Vector3(0f, -2f, 0f);

    public Vector3 BrokeCollider_Size = new Vector3(2f, 2f, 2f);

    private WheelCollider wheelCollider;

    private float wheelMeshOffsetY;

	/// <summary>
	/// Local Y of the last ground contact, or eased toward full suspension extension when airborne
	/// with gear down.
	/// </summary>
	private float currentPositionY;

	/// <summary>
	/// Pending wear added by addBrokenFactor and moved into healt a little each frame.
	/// </summary>
	private float brokenFactor;

	/// <summary>
	/// Public so other code can set it; decays toward zero in Update and, while positive, switches
	/// the radius wobble to a stronger speed-scaled form.
	/// </summary>
	public float terrianBrake;

	private ParticleSystem smokeParticle;

	private ParticleSystem terrianParticle;

	public int touchCount;

	private bool broken;

	/// <summary>
	/// Held until the next RecordReplayFrame, which records then clears it, so each skid is
	/// replayed once.
	/// </summary>
	private float lastSkidVelocity;

	private float lastDeflateVelocity;

	private float onTerrainStartTime;

	private float onTerrainBaseVolume;

	private float lastTerrainVelocity;

	/// <summary>
	/// Detached copy created when the wheel breaks; its presence is what replay frames record as
	/// broken.
	/// </summary>
	private GameObject BrokenWheel;

	private void Awake()
	{
		this.wheelCollider = base.transform.GetComponent<WheelCollider>();
		this.wheelMeshOffsetY = this.WheelMesh.position.y + this.wheelCollider.radius - base.transform.position.y + this.WheelMesh.localPosition.y;
		// Starts at full suspension extension: radius plus suspension distance below the wheel
		// origin.
		this.currentPositionY = 0f - (this.wheelCollider.radius + this.wheelCollider.suspensionDistance);
		// The SmokeEffect and TerrianEffect children are looked up by name and must exist.
		this.smokeParticle = base.transform.Find("SmokeEffect").particleSystem;
		this.terrianParticle = base.transform.Find("TerrianEffect").particleSystem;
		this.terrianParticle.audio.volume = 0f;
	}

    private void Update()
    {
        // Runs only in play or intro, except that a broken wheel keeps updating in any state.
        if (Master.GameState != eGameState.PLAYING && Master.GameState != eGameState.INTRO && !broken)
        {
            return;
        }
        if ((int)Level.ActiveLevel.ActiveAircraft.Stato == 0)
        {
            this.touchCount = 0;
        }
        if (this.brokenFactor > 0f)
        {
            // Moves a fraction of the pending wear each frame: brokenFactor 10 at deltaTime 0.02
            // gives t = 0.01, moving 0.1 into healt.
            float wear = Mathf.Lerp(0f, this.brokenFactor, Time.deltaTime * 0.5f);
            this.healt -= wear;
            this.brokenFactor -= wear;
        }
        if (this.terrianParticle.audio.isPlaying)
        {
            // Terrain sound fades linearly over 2 seconds from the last OnTerrain or Deflate call,
            // scaled by the base volume those calls set.
            float terrainFade = 1f - (Time.time - this.onTerrainStartTime) / 2f;
            this.terrianParticle.audio.volume = Mathf.Lerp(this.terrianParticle.audio.volume, terrainFade * this.onTerrainBaseVolume, Time.time);
            if (this.terrianParticle.audio.volume < 0.01f)
            {
                this.terrianParticle.audio.Stop();
            }
        }
        float radius = this.WheelRadius;
        if (Level.ActiveLevel.ActiveAircraft.damageManager.wheelDeflated.isCurrentyDamaged)
        {
            radius *= 0.5f;
        }
        this.terrianBrake = Mathf.Lerp(this.terrianBrake, 0f, Time.deltaTime);
        if (this.terrianBrake > 0f)
        {
            // Strong rumble: amplitude 0.1 × speed/20, with frequency scaled by the same ratio and
            // by terrianBrake.
            this.wheelCollider.radius = radius + Mathf.Cos(this.terrianBrake * Time.time * 20f * (Level.ActiveLevel.ActiveAircraft.Velocita / 20f)) * 0.1f * (Level.ActiveLevel.ActiveAircraft.Velocita / 20f);
        }
        else
        {
            // Normal rumble: amplitude grows to 0.03 at speed 40 and frequency to 20 at speed 70;
            // at rest the radius equals the base radius.
            this.wheelCollider.radius = radius + Mathf.Cos(Time.time * 20f * Mathf.Clamp01(Level.ActiveLevel.ActiveAircraft.Velocita / 70f)) * 0.03f * Mathf.Clamp01(Level.ActiveLevel.ActiveAircraft.Velocita / 40f);
        }
        WheelHit wheelHit;
        if (this.wheelCollider.GetGroundHit(out wheelHit))
        {
            if (this.Atterraggio)
            {
                Level.ActiveLevel.ActiveAircraft.Atterraggio(wheelHit.collider, this, wheelHit);
            }
            this.currentPositionY = base.transform.InverseTransformPoint(wheelHit.point).y;
            if (this.WheelRMesh != null)
            {
                // Spin is distance over circumference: speed 20 at radius 0.5 gives 20/3.14 ≈ 6.37
                // turns, about 2292° per second.
                this.WheelRMesh.Rotate(-Level.ActiveLevel.ActiveAircraft.Velocita / (this.WheelRadius * 2f * (float)System.Math.PI) * 360f * Time.deltaTime, 0f, 0f, Space.Self);
            }
            if (this.WheelR2Mesh != null)
            {
                this.WheelR2Mesh.Rotate(-Level.ActiveLevel.ActiveAircraft.Velocita / (this.WheelRadius * 2f * (float)System.Math.PI) * 360f * Time.deltaTime, 0f, 0f, Space.Self);
            }
        }
        else if (Level.ActiveLevel.ActiveAircraft.LandingGearState == eGearState.DOWN)
        {
            // Airborne with gear down, the height eases back to full extension at about
            // 5×deltaTime per frame.
            this.currentPositionY = Mathf.Lerp(this.currentPositionY, 0f - (this.wheelCollider.radius + this.wheelCollider.suspensionDistance), Time.deltaTime * 5f);
        }
    }

    public void addBrokenFactor(float broke)
	{
		this.brokenFactor += broke;
	}

	/// <summary>
	/// Restarts the skid sound if idle and sizes the smoke by the slip speed.
	/// </summary>
	public void Skid(float velocity)
	{
		if (!base.audio.isPlaying)
		{
			base.audio.Play();
		}
		this.smokeParticle.startSize = velocity;
		this.smokeParticle.Play();
		this.lastSkidVelocity = velocity;
	}

	public void Deflate(float velocity)
	{
		this.smokeParticle.startSize = velocity;
		this.smokeParticle.Play();
		this.lastDeflateVelocity = velocity;
		this.onTerrainStartTime = Time.time;
		// Base volume reaches 1 at velocity 15; 7.5 gives 0.5.
		this.onTerrainBaseVolume = Mathf.Clamp01(velocity / 15f);
		if (!this.terrianParticle.audio.isPlaying)
		{
			this.terrianParticle.audio.Play();
		}
	}

	public void OnTerrain(float velocity)
	{
		this.lastTerrainVelocity = velocity;
		// Dust size and speed scale with velocity: 30 gives size 3 and speed 6.
		this.terrianParticle.startSize = velocity / 10f;
		this.terrianParticle.startSpeed = velocity / 5f;
		this.terrianParticle.Play();
		this.onTerrainStartTime = Time.time;
		this.onTerrainBaseVolume = Mathf.Clamp01(velocity / 15f);
		if (!this.terrianParticle.audio.isPlaying)
		{
			this.terrianParticle.audio.Play();
		}
	}

	/// <summary>
	/// Skid and deflate values are cleared after recording so each event replays once; broken comes
	/// from whether the detached wheel exists.
	/// </summary>
	public override ObjectFrame RecordReplayFrame()
	{
		WheelObjectFrame wheelObjectFrame = new WheelObjectFrame();
		wheelObjectFrame.Position = this.WheelMesh.transform.localPosition;
		if (this.WheelRMesh != null)
		{
			wheelObjectFrame.EulerAngles = this.WheelRMesh.eulerAngles;
		}
		wheelObjectFrame.aircraftVelocity = Level.ActiveLevel.ActiveAircraft.rigidbody.velocity;
		wheelObjectFrame.broken = (this.BrokenWheel != null);
		wheelObjectFrame.skidVelocity = this.lastSkidVelocity;
		wheelObjectFrame.deflateVelocity = this.lastDeflateVelocity;
		this.lastSkidVelocity = 0f;
		this.lastDeflateVelocity = 0f;
		wheelObjectFrame.terrainVolume = this.terrianParticle.audio.volume;
		wheelObjectFrame.lastTerrainVelocity = this.lastTerrainVelocity;
		return wheelObjectFrame;
	}

	public override void SetReplayFrame(ObjectFrame oFrame)
	{
		WheelObjectFrame wheelObjectFrame = (WheelObjectFrame)oFrame;
		// Replays a skid or deflate only for frames that recorded one.
		if (wheelObjectFrame.skidVelocity > 0f)
		{
			this.Skid(wheelObjectFrame.skidVelocity);
		}
		if (wheelObjectFrame.deflateVelocity > 0f)
		{
			this.Deflate(wheelObjectFrame.deflateVelocity);
		}
		this.WheelMesh.transform.localPosition = wheelObjectFrame.Position;
		if (this.WheelRMesh != null)
		{
			this.WheelRMesh.eulerAngles = wheelObjectFrame.EulerAngles;
		}
		if (this.WheelR2Mesh != null)
		{
			this.WheelR2Mesh.eulerAngles = wheelObjectFrame.EulerAngles;
		}
		// Zero terrain volume in a frame means no dust, so particles and sound are stopped.
		if (wheelObjectFrame.terrainVolume == 0f)
		{
			if (this.terrianParticle.isPlaying)
			{
				this.terrianParticle.Stop();
			}
			if (this.terrianParticle.audio.isPlaying)
			{
				this.terrianParticle.audio.Stop();
			}
		}
		else
		{
			// Reactivates the dust object first, since breaking the wheel deactivates it.
			if (!this.terrianParticle.isPlaying)
			{
				if (!this.terrianParticle.gameObject.activeSelf)
				{
					this.terrianParticle.gameObject.SetActive(true);
				}
				this.terrianParticle.startSize = wheelObjectFrame.lastTerrainVelocity / 10f;
				this.terrianParticle.startSpeed = wheelObjectFrame.lastTerrainVelocity / 5f;
				this.terrianParticle.Play();
			}
			this.terrianParticle.audio.volume = wheelObjectFrame.terrainVolume;
		}
		if (wheelObjectFrame.broken)
		{
			// Builds the detached wheel only once per break, launched with the recorded aircraft
			// velocity.
			if (this.BrokenWheel == null)
			{
				this.BuildBrokenWheel(wheelObjectFrame.aircraftVelocity);
			}
			if (this.WheelMesh.gameObject.activeSelf)
			{
				this.WheelMesh.gameObject.SetActive(false);
				this.terrianParticle.gameObject.SetActive(false);
				base.collider.enabled = false;
			}
		}
		else
		{
			// Going back to an unbroken frame destroys the detached wheel and restores the mesh,
			// dust and collider.
			if (this.BrokenWheel != null)
			{
				UnityEngine.Object.Destroy(this.BrokenWheel);
				this.BrokenWheel = null;
			}
			if (!this.WheelMesh.gameObject.activeSelf)
			{
				this.WheelMesh.gameObject.SetActive(true);
				this.terrianParticle.gameObject.SetActive(true);
				base.collider.enabled = true;
			}
		}
	}

	public override void InitReplay(ObjectFrame Frame)
	{
		// Clears leftover particles before applying the first frame.
		this.terrianParticle.Clear();
		this.smokeParticle.Clear();
		this.SetReplayFrame(Frame);
	}

    /// <summary>
    /// Sets broken, which keeps Update running in any game state, hides mesh and dust, disables the
    /// collider and spawns the detached wheel at the aircraft's current velocity.
    /// </summary>
    public void Broke()
    {
        Debug.Log("BrokE");
        base.collider.enabled = false;
        broken = true;
        terrianParticle.gameObject.SetActive(false);
        WheelMesh.gameObject.SetActive(false);
        BuildBrokenWheel(Level.ActiveLevel.ActiveAircraft.rigidbody.velocity);
    }

    private void BuildBrokenWheel(Vector3 velocity)
    {
        // Clones the mesh at its world pose, unparents it, and adds a box collider and rigidbody
        // so it moves on its own under physics.
        BrokenWheel = (GameObject)Object.Instantiate(WheelMesh.gameObject, WheelMesh.gameObject.transform.position, WheelMesh.gameObject.transform.rotation);
        BrokenWheel.SetActive(true);
        BrokenWheel.transform.parent = null;
        BoxCollider boxCollider = BrokenWheel.gameObject.AddComponent<BoxCollider>();
        boxCollider.size = BrokeCollider_Size;
        boxCollider.center = BrokeCollider_Center;
        BrokenWheel.gameObject.AddComponent<Rigidbody>();
        BrokenWheel.gameObject.rigidbody.velocity = velocity;
        BrokenWheel.gameObject.name = "airplanepiece";
    }
}
