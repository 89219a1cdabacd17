/*
 * Simulates one aircraft engine as a state machine with the states Off, Started, Broken and Fired.
 * Per-state multiplier tables set its power, rotation, pressure and temperature targets. Starting
 * needs the switch on and the starter released at high enough pressure within five seconds. Each
 * Update eases rotation and temperature toward the current targets, wears efficiency down under
 * over-pressure and sets the engine on fire when it runs too hot. Puffs and fire also push the
 * active aircraft's rigidbody, and their names are stored in replay frames so playback can show
 * the effects again.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Replay snapshot of one engine; effectName holds at most one event per frame.
/// </summary>
public class ObjectFrameEngine : ObjectFrame
{
    public Engine.EngineState state;
    public float efficency;
    public string effectName;
    public Engine.EngineNoiseData noise;
    public bool GearBroken;
}

public class Engine : ReplayObject
{
    private const float maxPSI = 0.6f;
    private const float normalTemp = 300f;
    private const float limitTemp = 700f;
    private const float explosionTemp = 900f;
    private const float timeForFailStarter = 5f;

    public string LastEventOccuredForReplay;
    public Transform fan;
    public float balanceFactor = 0;
    public Vector3 axis = Vector3.forward;
    public float maxRPM = 5000;
    public float minRPM = 1500;
    [HideInInspector]
    public int engineIndex = 0;
    /// <summary>
    /// All these tables are indexed by (int)state. In EngineStateMultiplier, only Started is
    /// non-zero, so only a running engine makes power or spins above zero.
    /// </summary>
    private float[] EngineStateMultiplier = new float[] { 0, 1, 0, 0 };//Off,Started,Broken,Fire
    /// <summary>
    /// A zero here makes Broken and Fired engines read no pressure at all.
    /// </summary>
    private float[] EnginePSIMultiplier = new float[] { 1, 1, 0, 0 };
    private float[] EngineMinRotationMultiplier = new float[] { 0, 1, 0, 0 };//Off,Started,Broken,Fire
    /// <summary>
    /// Target temperature = normalTemp·base + normalTemp·inefficient·(1 - efficiency). Example:
    /// Started at efficiency 0.5 targets 300 + 300·1.4·0.5 = 510.
    /// </summary>
    private float[] EngineBaseTempMultiplier = new float[] { 0, 1, 0, 1f };//Off,Started,Broken,Fire
    private float[] EngineInefficientTempMultiplier = new float[] { 0, 1.4f, 0, 3.3f };//Off,Started,Broken,Fire
    /// <summary>
    /// Per-second easing rates that Update uses to move the temperature toward its target.
    /// </summary>
    private float[] EngineTempVelocity = new float[] { 0.1f, 0.6f, 0.1f, 0.2f };//Off,Started,Broken,Fire
    public float currentTemp;
    /// <summary>
    /// Seconds a burning engine lasts before Update applies the final impulse and reports a
    /// collision.
    /// </summary>
    private float timeForExplosion = 20;
   
    public EnginesManager engineManager;
    public FuelManager fuelManager;
    private EngineStartFailure _lastEngineStartFailure = EngineStartFailure.None;


    [HideInInspector]
    public enum EngineState
    {
        Off,
        Started,
        Broken,
        Fired
    }


    public EngineState state = EngineState.Off;

    private bool _antiFire = false;
    public bool _engineSwitch = false;

    public float starterRunningTime=0;

    private bool _starterRunning = false;    
  
    [HideInInspector]
    private float efficency = 1;

    private float timeLimitFromFire;

    [HideInInspector]
    public float requestPower = 0;

    public float currentRotation = 0;

    public float starterRotationAccelleration = 1000;
    public float starterDifficolty = 1;
    
    
    private GameObject FireEffect,SmokeEffect,EngineExplosion;
    private Engine.EngineNoiseData lastNoiseData;

    /// <summary>
    /// The event name is cleared after copying, so each event lands in only one frame.
    /// </summary>
    public override ObjectFrame RecordReplayFrame()
    {
        ObjectFrameEngine frame = new ObjectFrameEngine();
        frame.EulerAngles = fan.localEulerAngles;
        frame.state = state;
        frame.efficency = efficency;        
        frame.noise = lastNoiseData;
        frame.effectName = LastEventOccuredForReplay;
        LastEventOccuredForReplay = null;
        return  frame;
    }

    public override void InitReplay(ObjectFrame Frame)
    {
        // Clears all live effects first, so only what this frame restores is shown.
        Stop();
        ObjectFrameEngine frame = (ObjectFrameEngine)Frame;
        state = frame.state;
        efficency = frame.efficency;

        if(frame.effectName!=null)
            ReplayProcessEvent(frame.effectName);

        lastNoiseData = frame.noise;
    }

    public override void SetReplayFrame(ObjectFrame Frame)
    {
        ObjectFrameEngine frame = (ObjectFrameEngine)Frame;
        state = frame.state;
        efficency = frame.efficency;
        if (frame.effectName != null)
            ReplayProcessEvent(frame.effectName);
        fan.localEulerAngles = frame.EulerAngles;
        lastNoiseData = frame.noise;

        AlignSmokeEffectState();
    }     

    /// <summary>
    /// Repeats the visuals of AntiFireSmokePuff, SmokePuff and FireEngine, but applies no torque
    /// and changes no state.
    /// </summary>
    public void ReplayProcessEvent(string eventName)
    {
        if (eventName.Equals("AntiFireSmokePuff"))
        {
            // The start speed is raised only for this burst and restored right after Emit.
            float previuosStartSpeed = SmokeEffect.particleSystem.startSpeed;
            SmokeEffect.particleSystem.startSpeed = 45f;
            SmokeEffect.particleSystem.startSize = 20f;
            SmokeEffect.particleSystem.Emit(300);
            SmokeEffect.particleSystem.startSpeed = previuosStartSpeed;
            SmokeEffect.audio.Play();
            FireEffect.particleSystem.Stop();

            AlignSmokeEffectState();            
        }

        if (eventName.Equals("SmokePuff"))
        {
            float previuosStartSpeed = SmokeEffect.particleSystem.startSpeed;
            SmokeEffect.particleSystem.startSpeed = 30f;
            SmokeEffect.particleSystem.startSize = 7f;
            SmokeEffect.particleSystem.Emit(300);
            SmokeEffect.particleSystem.startSpeed = previuosStartSpeed;
        }

        if(eventName.Equals("FireEngine"))
        {
            EngineExplosion.SetActive(true);
            EngineExplosion.particleSystem.Stop();
            EngineExplosion.particleSystem.Play();
            FireEffect.SetActive(true);
            FireEffect.particleSystem.Play();
        }
    }

    public EngineStartFailure LastEngineStartFailure
    {
        get { return _lastEngineStartFailure; }
    }

    public EngineState CurrentEngineState
    {
        get { return state; }
    }

    public bool AntiFire
    {
        get { return _antiFire; }
        // The puff and its torque happen on every assignment, even false. Only true marks the
        // engine Broken, whatever its state was, and stops the fire.
        set
        {            
            AntiFireSmokePuff();                                                
            if (!value)                    
                return;
            _antiFire = value;
            state = EngineState.Broken;
            FireEffect.particleSystem.Stop();  
            
            AlignSmokeEffectState();            
        }
    }

    public void Stop()
    {
        if (SmokeEffect.particleSystem.isPlaying)
            SmokeEffect.particleSystem.Stop();
		SmokeEffect.transform.GetChild(0).gameObject.SetActive(false);		
        FireEffect.particleSystem.Stop();
        EngineExplosion.SetActive(false);
    }

    

    public bool isFuelEmpty()
    {

        // Only engines with a balanceFactor of exactly -1 or 1 check a side tank; any other value
        // never reports empty.
        if (balanceFactor == -1f && fuelManager.leftQuantity == 0)
            return true;

        if (balanceFactor == 1f && fuelManager.rightQuantity == 0)
            return true;

        return false;
    }

    

    public bool EngineSwitch
    {
        get { return _engineSwitch; }
        // Clears any start failure. Switching on does nothing more, because the starter performs
        // the start; switching off stops a running engine.
        set {
            _lastEngineStartFailure = EngineStartFailure.None;
            _engineSwitch = value;
            
            if (value)
            {
            }
            else if (state == EngineState.Started)
            {
                state = EngineState.Off;                
                AlignSmokeEffectState();
            }
        
        }
    }

    private void AlignSmokeEffectState()
    {
        // Smoke shows for a running engine below full efficiency, or for a burning one; child 0 is
        // toggled along with it.
        bool smokeCondition = (state == EngineState.Started && efficency < 1f) || (state==EngineState.Fired);
        if (smokeCondition)
        {

            if (!SmokeEffect.particleSystem.isPlaying)
                SmokeEffect.particleSystem.Play();
            SmokeEffect.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {

            if (SmokeEffect.particleSystem.isPlaying)
                SmokeEffect.particleSystem.Stop();
            SmokeEffect.transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    
    public bool StarterRunnig
    {
        get { return _starterRunning; }
        // A release counts only if the switch is on, the engine is neither Broken nor Fired, and
        // cranking took under five seconds. It then needs at least 0.54 PSI, which is 90 percent
        // of maxRPM because an Off engine reads 0.6 times its rotation fraction; with defaults
        // that is 4500 rpm, and anything lower is ToFast.
        set
        {
            // Assigning the same value again is ignored, so the cranking time is not reset.
            if (value == _starterRunning)
                return;
            _starterRunning = value;
            if (_starterRunning)
            {
                starterRunningTime = 0;
                _lastEngineStartFailure = EngineStartFailure.None;
            }
            else
            {
                if (state == EngineState.Broken || state == EngineState.Fired || !_engineSwitch)
                    return;
                if (starterRunningTime<5f)
                {
                    if (getCurrentPSI() < 0.54f)
                        _lastEngineStartFailure = EngineStartFailure.ToFast;
                    else
                    {
                        state = EngineState.Started;
                        AlignSmokeEffectState();
                    }
                }
            }
        }
    }

    public float Efficency
    {
        get { return efficency; }
    }

    void Awake()
    {
        FireEffect = transform.FindChild("Engine_Fire").gameObject;
        SmokeEffect = transform.FindChild("Engine_Smoke").gameObject;
        EngineExplosion = transform.FindChild("Engine_Explosion").gameObject;
    }
    
    public void AntiFireSmokePuff()
    {
        LastEventOccuredForReplay = "AntiFireSmokePuff";
        float previuosStartSpeed = SmokeEffect.particleSystem.startSpeed;
        SmokeEffect.particleSystem.startSpeed = 45f;
        SmokeEffect.particleSystem.startSize = 20f;
        SmokeEffect.particleSystem.Emit(300);
        SmokeEffect.particleSystem.startSpeed = previuosStartSpeed;
        SmokeEffect.audio.Play();
        // The torque scales with balanceFactor, so an engine at 0 adds none; SmokePuff uses twice
        // this torque.
        Level.ActiveLevel.ActiveAircraft.rigidbody.AddRelativeTorque(-Vector3.forward * 1.25e+6f * balanceFactor, ForceMode.Impulse);
    }

    public void SmokePuff()
    {
        LastEventOccuredForReplay = "SmokePuff";
        float previuosStartSpeed = SmokeEffect.particleSystem.startSpeed;
        SmokeEffect.particleSystem.startSpeed = 30f;
        SmokeEffect.particleSystem.startSize = 7f;
        SmokeEffect.particleSystem.Emit(300);
        SmokeEffect.particleSystem.startSpeed = previuosStartSpeed;
        Level.ActiveLevel.ActiveAircraft.rigidbody.AddRelativeTorque(-Vector3.forward * 2.5e+6f * balanceFactor, ForceMode.Impulse);
    }

    public void FireEngine(float force = 1f)
    {
        LastEventOccuredForReplay = "FireEngine";       
        // Fire rolls the aircraft the opposite way to the puffs, drops efficiency to 0 and starts
        // the explosion countdown.
        Level.ActiveLevel.ActiveAircraft.rigidbody.AddRelativeTorque(Vector3.forward * 5e+6f * force * balanceFactor, ForceMode.Impulse);
        EngineExplosion.SetActive(true);        
        FireEffect.SetActive(true);
        state = EngineState.Fired;
        efficency = 0;                
        timeLimitFromFire = Time.time + timeForExplosion;
    }

    public void BrokeEngine(float amount)
    {        
        // The engine becomes Broken only when efficiency reaches exactly 0, which the clamp makes
        // reachable.
        efficency = Mathf.Clamp01(efficency - amount);
        
		if (efficency == 0)
            state = EngineState.Broken;

        AlignSmokeEffectState();
    }

    public float getResultPower()
    {
        // Running dry also shuts a Started engine Off, so asking for power can change state.
        if (isFuelEmpty())
        {
            if (state == EngineState.Started)
                state = EngineState.Off;
            return 0;
        }

        return requestPower * efficency * EngineStateMultiplier[(int)state];
    }

    public float getCurrenOil()
    {
        return efficency;
    }

    public float getCurrentPSI()
    {
        // Pressure = (rotation fraction·0.6 + 0.4·(1 - efficiency)·state multiplier)·PSI
        // multiplier. Example: Started at maxRPM with efficiency 0.9 gives 0.6 + 0.04 = 0.64,
        // which is above maxPSI.
        return (Mathf.Clamp01(currentRotation / maxRPM)*maxPSI + (1f - maxPSI) * (1f-efficency) * EngineStateMultiplier[(int)state])*EnginePSIMultiplier[(int)state];
    }

    public Engine.EngineNoiseData getNoiseData()
    {
        if (Master.Replay)
            return lastNoiseData;

        Engine.EngineNoiseData result = new Engine.EngineNoiseData();
        float starterEffect = 1;

        if ((int)state == 0 && _engineSwitch && _starterRunning)
            starterEffect = 0.5f * ((starterRunningTime % 0.25f) / 0.25f) + (starterRunningTime > 5f ? 7 : 0);

        // Volume is full at minRPM. Pitch is 0 at minRPM and 1 at maxRPM, goes negative below
        // minRPM and rises as efficiency falls. Example: Started at 4000 rpm with defaults and
        // efficiency 1 gives 2500/3500 ≈ 0.71.
        result.volume = Mathf.Clamp01((((currentRotation)) / (minRPM )));
        result.pitch = ((currentRotation - minRPM) / (maxRPM - minRPM)) * (2f - efficency) * starterEffect;
        result.pan = result.volume * (0.5f + result.pitch * 0.5f) * balanceFactor * 0.5f;
        lastNoiseData = result;
        return result;
    }

    public float getCurrentTempFactor()
    {
        // Returns 1 when currentTemp is 875.
        return currentTemp / 875f;
    }

    public float getTempScale()
    {
        return 192.5f;
    }

    public void initFromState(EngineState _state)
    {
        state = _state;
        if (state == EngineState.Started)
            _engineSwitch = true;

        // Sets temperature and rotation straight to the targets Update would ease toward, so a
        // restored engine needs no warm-up.
        currentTemp = normalTemp * EngineBaseTempMultiplier[(int)state] + normalTemp * EngineInefficientTempMultiplier[(int)state] * (1f - efficency);
        currentRotation = requestPower * EngineStateMultiplier[(int)state] * maxRPM + minRPM * EngineMinRotationMultiplier[(int)state];
    }

    public override string ToString()
    {
        return string.Format("[Engine: LastEngineStartFailure={0}, CurrentEngineState={1}, AntiFire={2}, EngineSwitch={3}, StarterRunnig={4}, Efficency={5}, engineDisplayState={6}]", LastEngineStartFailure, CurrentEngineState, AntiFire, EngineSwitch, StarterRunnig, Efficency, engineDisplayState);
    }


    void Update()
    {
        if (Master.Replay)
            return;
        float currentTempScale = (normalTemp * EngineBaseTempMultiplier[(int)state]+ normalTemp * EngineInefficientTempMultiplier[(int)state] * (1f - efficency));
        float currentPSI = getCurrentPSI();

        currentTemp = Mathf.Lerp(currentTemp, currentTempScale, Time.deltaTime * EngineTempVelocity[(int)state]);

        // Rotation target: a Started engine gets requestPower·maxRPM + minRPM (a request of 0.5
        // gives 4000 with defaults); every other state gets 0.
        float engineState = requestPower * EngineStateMultiplier[(int)state] * maxRPM + minRPM * EngineMinRotationMultiplier[(int)state];

        if ((int)state == 0 && _engineSwitch && _starterRunning)
        {
            starterRunningTime += Time.deltaTime;
            if (starterRunningTime > 5f)
            {
                // After five seconds the start counts as too late and rotation wobbles on a 0.55 s
                // sawtooth; releasing now leaves the engine Off.
                _lastEngineStartFailure = EngineStartFailure.ToLate;
                currentRotation = Mathf.Lerp(currentRotation, engineState + maxRPM * (starterRunningTime % 0.55f) * 0.75f, Time.deltaTime * 4);
            }
            else
            {
                // With defaults, rotation grows at 1000 + rotation per second, which is 1000·(e^t
                // - 1), so it reaches the 4500 release threshold after about 1.7 s.
                currentRotation = Mathf.Clamp(currentRotation + (starterRotationAccelleration + currentRotation * starterDifficolty) * Time.deltaTime, 0f, maxRPM);
            }
        }
        else
        {
            currentRotation = Mathf.Lerp(currentRotation, engineState, Time.deltaTime);
        }

        if(QualitySet.GlobalLevel>1)
            fan.transform.Rotate(axis * Time.deltaTime * currentRotation * 60);

        if (state == EngineState.Fired)
        {
            // When the countdown ends, the engine gives a final impulse, reports a collision and
            // disables itself.
            if (Time.time > timeLimitFromFire)
            {
                Level.ActiveLevel.ActiveAircraft.rigidbody.AddRelativeTorque(Vector3.forward * 5e+6f * balanceFactor, ForceMode.Impulse);
                Level.ActiveLevel.ActiveAircraft.Collisione("Engine");
                enabled = false;
            }
        }
        else if (state == EngineState.Started)
        {
            if (currentPSI > maxPSI)
            {
                // Over-pressure feeds on itself: lower efficiency raises pressure, which speeds
                // the decay further.
                efficency = Mathf.Lerp(efficency,0,Time.deltaTime * 0.4f * (currentPSI-maxPSI));
            }
            // A Started engine targets 300 + 420·(1 - efficiency), so passing 700 needs efficiency
            // below about 0.048.
            if (currentTemp > limitTemp)
            {
                FireEngine();
            }           
        }
    }
	
	public enum EngineStartFailure{
		None,
		ToFast,
		ToLate
	}

    public struct EngineNoiseData
    {
        public float volume;//0..1
        public float pan;//-1..1
        public float pitch;//0.7f-3

        /// <summary>
        /// Merges another engine's sound into this one. Volume adds three quarters of the other's,
        /// pans sum, and pitch becomes the other's pitch plus 15 percent of this one's when that is
        /// higher; two pitches of 1 give 1.15.
        /// </summary>
        public void add(EngineNoiseData other)
        {
            volume += other.volume*0.75f;
            pan += other.pan;
            pitch = Mathf.Max(pitch, other.pitch+pitch*0.15f);
        }

        public void Equalize(float value)
        {
        }
    }

    public enum EngineDisplayState{
        Off,
        Starting,
        Started,
        Broken,
        EmptyFuel
    }

    public EngineDisplayState engineDisplayState
    {
        // The checks run in order. A switched-off engine shows Off; Broken and Fired blink each
        // second; an Off engine blinks EmptyFuel when dry and otherwise shows Starting; only a
        // fuelled Started engine shows Started.
        get {
            if (!_engineSwitch) return EngineDisplayState.Off;
            if (state == EngineState.Broken) return Time.time%1 > 0.5f ? EngineDisplayState.Broken : EngineDisplayState.Off;
            if (state == EngineState.Fired) return Time.time % 1 > 0.5f ? EngineDisplayState.Broken : EngineDisplayState.Off;
            if ((int)state == 0 && isFuelEmpty()) return Time.time % 1 > 0.5f ? EngineDisplayState.EmptyFuel : EngineDisplayState.Off;
            if ((int)state == 0) return  EngineDisplayState.Starting;
            if (state == EngineState.Started && !isFuelEmpty()) return EngineDisplayState.Started;
            return EngineDisplayState.Off;
        }
    }

}
