/*
 * Rolls random in-flight failures and records which aircraft systems are currently damaged.
 * DamagePool does nothing unless the active aircraft is in the INVOLO state. Otherwise it makes a
 * chance roll from the master failure probability and, on success, picks one mask from a
 * per-aircraft list. It then tests that mask bit by bit: system bits set the matching Damage flag
 * here, while engine bits wear down the engine at that index instead. Because each bit is tested
 * on its own, one list entry can damage several systems at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DamagesManager
{
    /// <summary>
    /// Every value is a distinct single bit, so masks can be ORed together. Engine1 to Engine4 map
    /// to engine indices 0 to 3.
    /// </summary>
    [Flags]
    public enum DamageMask
    {
        None=0,
        SpeedSensor=1,
        AltitudeSensor=2,
        ASM=4,
        LeftTank=8,
        RightTank=16,
        AirBrake=32,
        Gear=64,
        Engine1=128,
        Engine2=256,
        Engine3=512,
        Engine4=1024,
        Flaps=1<<13,
		Turn=1<<14,
        Inversor = 1 << 15,
        Deflate = 1 << 16,
        Rudder=1 << 17,
		Brake=1<<18,
        Radar = 1 << 19
    }

    public enum GearInvolved
    {
        Front,
        Right,
        Left,
        Back        
    }

    /// <summary>
    /// DamagePool only ever sets Left or Right here, and only when a Gear damage is rolled.
    /// </summary>
    public GearInvolved gearInvolved;
    protected bool iceCondition;

    public Damage gear=new Damage(false),leftTank=new Damage(false),rightTank=new Damage(false),speedSensor=new Damage(false),altitudeSensor=new Damage(false);
    public Damage asm = new Damage(false), airBrake = new Damage(false), brake = new Damage(false), flaps = new Damage(false), inversor = new Damage(false), turn = new Damage(false), control = new Damage(false), wheelDeflated = new Damage(false);
    public Damage rudder = new Damage(false);
    public Damage radar = new Damage(false);
    /// <summary>
    /// Null until the first successful failure roll, which loads it once; every later roll reuses
    /// the cached list.
    /// </summary>
    private List<DamageMask> damages;

    public bool IceCondition
    {
        get
        {
            return iceCondition;
        }
        set
        {
            iceCondition = value;
            Level.ActiveLevel.ActiveAircraft.updateIceCondition();
        }
    }

    public void Init()
    {
        rudder.rendered = false;
    }

    public void DamagePool()
    {
        if (Level.ActiveLevel.ActiveAircraft.Stato!=eAereoState.INVOLO)
            return;

        // Example: a failure probability of 50 gives rate 0.5, and since the draw is uniform over
        // 0 to 100, each call then fails about 0.5 percent of the time.
        float rate = Master.FlightSimulatorFailureProbability * 0.01f;

        if (UnityEngine.Random.Range(0f, 100f) < rate)
        {
            if(damages==null)
                damages = AircraftsData.getDamagesAvailableForAircraft(Master.Aircraft);

            // Each entry is equally likely, so a mask listed twice is drawn twice as often.
            DamageMask currentDamage = damages[ UnityEngine.Random.Range(0,damages.Count)];
            Debug.Log ("Damage:" + currentDamage);
            if((currentDamage & DamageMask.SpeedSensor)!=0)
                speedSensor.isCurrentyDamaged = true;
            if((currentDamage & DamageMask.AltitudeSensor)!=0)
                altitudeSensor.isCurrentyDamaged = true;
            if((currentDamage & DamageMask.ASM)!=0)
                asm.isCurrentyDamaged = true;
            if((currentDamage & DamageMask.LeftTank)!=0)
                leftTank.isCurrentyDamaged = true;
            if((currentDamage & DamageMask.RightTank)!=0)
                rightTank.isCurrentyDamaged = true;
            if((currentDamage & DamageMask.AirBrake)!=0)
                airBrake.isCurrentyDamaged = true;
            if ((currentDamage & DamageMask.Gear) != 0)
            {
                gear.isCurrentyDamaged = true;
                // The integer overload excludes 100, so 51 to 99 pick Left (49 in 100) and 0 to 50
                // pick Right (51 in 100).
                if (UnityEngine.Random.Range(0, 100) > 50)
                    gearInvolved = GearInvolved.Left;
                else
                    gearInvolved = GearInvolved.Right;
            }
            // Engines get no flag; each hit removes a random 0.001 to 0.01 of efficiency, so
            // repeated hits wear an engine down gradually.
            if ((currentDamage & DamageMask.Engine1) != 0)
                Level.ActiveLevel.ActiveAircraft.goEngineManager[0].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            if ((currentDamage & DamageMask.Engine2) != 0)
                Level.ActiveLevel.ActiveAircraft.goEngineManager[1].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            if ((currentDamage & DamageMask.Engine3) != 0)
                Level.ActiveLevel.ActiveAircraft.goEngineManager[2].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            if ((currentDamage & DamageMask.Engine4) != 0)
                Level.ActiveLevel.ActiveAircraft.goEngineManager[3].BrokeEngine(UnityEngine.Random.Range(0.001f, 0.01f));
            if ((currentDamage & DamageMask.Flaps) != 0)
                flaps.isCurrentyDamaged = true;
            if ((currentDamage & DamageMask.Turn) != 0)
                turn.isCurrentyDamaged = true;
            if ((currentDamage & DamageMask.Inversor) != 0)
                inversor.isCurrentyDamaged = true;
            if ((currentDamage & DamageMask.Deflate) != 0)
                wheelDeflated.isCurrentyDamaged = true;
            // A rudder that is already damaged is skipped so its amount is not re-rolled. A new
            // amount has a magnitude of 0.5 to 1.4 and an even chance of being negated.
            if ((currentDamage & DamageMask.Rudder) != 0 && !rudder.isCurrentyDamaged)
            {
                rudder.isCurrentyDamaged = true;                
                rudder.damageAmount = UnityEngine.Random.Range(0.5f, 1.4f);
                if (UnityEngine.Random.Range(0, 100) < 50)
                    rudder.damageAmount *= -1;
            }
			if((currentDamage & DamageMask.Brake) != 0)
				brake.isCurrentyDamaged = true;
            if ((currentDamage & DamageMask.Radar) != 0)
                radar.isCurrentyDamaged = true;
        }
    }
}
