/*
 * Holds the starting setup for a challenge flight: gear, flaps, fuel fraction per tank, throttle,
 * speed, the state and efficiency of four engines, and a DamagesManager with per-system damage
 * flags. One constructor picks between an airborne start and a parked start. The other always
 * starts airborne and draws `level` damage masks at random from the aircraft's available list.
 * Each drawn mask is then turned into damage flags or changed start values, often through further
 * coin flips. The two setters at the end overwrite all four engines at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengerAircraftState {
    public eGearState startGearState;
    public float startFlap;
    public float startTankLeft = 0.1f;
    public float startTankRight = 0.1f;
    public float startPotenza = 0.75f;
    public float startSpeed = 125f;
    public Engine.EngineState startEngine1State = Engine.EngineState.Started;
    public Engine.EngineState startEngine2State = Engine.EngineState.Started;
    public Engine.EngineState startEngine3State = Engine.EngineState.Started;
    public Engine.EngineState startEngine4State = Engine.EngineState.Started;

    public float engine1Efficency = 1.0f;
    public float engine2Efficency = 1.0f;
    public float engine3Efficency = 1.0f;
    public float engine4Efficency = 1.0f;

    public DamagesManager damageStatus = new DamagesManager();

    /// <summary>
    /// When fly is true, the aircraft starts at 0.75 throttle, 125 speed and gear up, and engineOn
    /// is ignored. Otherwise it starts stopped with gear down, and the engines keep the Started
    /// default unless engineOn is false.
    /// </summary>
    public ChallengerAircraftState(bool fly, bool engineOn = true) {
        if (fly) {
            startPotenza = 0.75f;
            startSpeed = 125f;
            startGearState = eGearState.UP;
        } else {
            startPotenza = 0.0f;
            startSpeed = 0f;
            startGearState = eGearState.DOWN;
            if (!engineOn) {
                setStartEngineState(Engine.EngineState.Off);
            }
        }
    }

    public ChallengerAircraftState(int level, string aircraft) {
        startPotenza = 0.75f;
        startSpeed = 125f;
        startGearState = eGearState.UP;

        // level must not exceed the number of entries returned here: once the list is empty,
        // Range(0, 0) returns 0 and indexing the empty list throws.
        List<DamagesManager.DamageMask> availableDamages = AircraftsData.getDamagesAvailableForAircraft(aircraft);
        List<DamagesManager.DamageMask> currentDamage = new List<DamagesManager.DamageMask>();
        // Each drawn entry is removed, so later draws pick from what is left. The draw order
        // decides which entry is taken, not how many.
        for (int i = 0; i < level; i++) {
            // The integer Range excludes its upper bound, so the index always lies inside the
            // list.
            int randomvalue = (UnityEngine.Random.Range(0, availableDamages.Count));
            currentDamage.Add(availableDamages[randomvalue]);
            availableDamages.Remove(availableDamages[randomvalue]);
        }

        Debug.Log("Damage Level:" + level);
        foreach (DamagesManager.DamageMask mask in currentDamage) {
            Debug.Log("Damage:" + mask.ToString());
            // Each known flag is tested with a bitwise AND, so a mask value that combines several
            // flags damages every system it contains.
            if ((mask & DamagesManager.DamageMask.SpeedSensor) != 0) {
                damageStatus.speedSensor.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.AltitudeSensor) != 0) {
                damageStatus.altitudeSensor.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.ASM) != 0) {
                damageStatus.asm.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.LeftTank) != 0) {
                // Range(0, 100) gives 0 to 99, so "> 50" is true 49 times in 100. The tank is
                // flagged damaged 49% of the time. Otherwise it starts full 49% of the time (about
                // 25% overall) or empty (about 26% overall).
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    damageStatus.leftTank.isCurrentyDamaged = true;
                } else if (UnityEngine.Random.Range(0, 100) > 50)
                    startTankLeft = 1.0f;
                else
                    startTankLeft = 0.0f;
            }
            if ((mask & DamagesManager.DamageMask.RightTank) != 0) {
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    damageStatus.rightTank.isCurrentyDamaged = true;
                } else if (UnityEngine.Random.Range(0, 100) > 50)
                    startTankRight = 1.0f;
                else
                    startTankRight = 0.0f;
            }
            if ((mask & DamagesManager.DamageMask.AirBrake) != 0) {
                damageStatus.airBrake.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Gear) != 0) {
                damageStatus.gear.isCurrentyDamaged = true;
                // The damaged gear side is left with 49% chance and right otherwise.
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    damageStatus.gearInvolved = DamagesManager.GearInvolved.Left;
                } else {
                    damageStatus.gearInvolved = DamagesManager.GearInvolved.Right;
                }
            }
            if ((mask & DamagesManager.DamageMask.Engine1) != 0) {
                // The engine starts Off with 49% chance. Otherwise it gets zero efficiency with
                // 49% chance, or a random efficiency from 0 to 0.98. The same split is used for
                // all four engines.
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    startEngine1State = Engine.EngineState.Off;
                } else if (UnityEngine.Random.Range(0, 100) > 50) {
                    engine1Efficency = 0.0f;
                } else
                    engine1Efficency = UnityEngine.Random.Range(0.0f, 0.98f);
            }
            if ((mask & DamagesManager.DamageMask.Engine2) != 0) {
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    startEngine2State = Engine.EngineState.Off;
                } else if (UnityEngine.Random.Range(0, 100) > 50) {
                    engine2Efficency = 0.0f;
                } else
                    engine2Efficency = UnityEngine.Random.Range(0.0f, 0.98f);
            }
            if ((mask & DamagesManager.DamageMask.Engine3) != 0) {
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    startEngine3State = Engine.EngineState.Off;
                } else if (UnityEngine.Random.Range(0, 100) > 50) {
                    engine3Efficency = 0.0f;
                } else
                    engine3Efficency = UnityEngine.Random.Range(0.0f, 0.98f);
            }
            if ((mask & DamagesManager.DamageMask.Engine4) != 0) {
                if (UnityEngine.Random.Range(0, 100) > 50) {
                    startEngine4State = Engine.EngineState.Off;
                } else if (UnityEngine.Random.Range(0, 100) > 50) {
                    engine4Efficency = 0.0f;
                } else
                    engine4Efficency = UnityEngine.Random.Range(0.0f, 0.98f);
            }
            if ((mask & DamagesManager.DamageMask.Flaps) != 0) {
                damageStatus.flaps.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Turn) != 0) {
                damageStatus.turn.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Inversor) != 0) {
                damageStatus.inversor.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Deflate) != 0) {
                damageStatus.wheelDeflated.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Rudder) != 0) {
                damageStatus.rudder.isCurrentyDamaged = true;
                // Magnitude is 0.5 to 1.4; "< 50" on 0 to 99 is true exactly 50 times in 100, so
                // the sign is negated half the time.
                damageStatus.rudder.damageAmount = UnityEngine.Random.Range(0.5f, 1.4f);
                if (UnityEngine.Random.Range(0, 100) < 50) {
                    damageStatus.rudder.damageAmount *= -1;
                }
            }
            if ((mask & DamagesManager.DamageMask.Brake) != 0) {
                damageStatus.brake.isCurrentyDamaged = true;
            }
            if ((mask & DamagesManager.DamageMask.Radar) != 0) {
                damageStatus.radar.isCurrentyDamaged = true;
            }
        }
    }

    /// <summary>
    /// Chained assignment gives all four engines the same efficiency value.
    /// </summary>
    public void setEfficencyForAllEngines(float ef) {
        engine1Efficency = engine2Efficency = engine3Efficency = engine4Efficency = ef;
    }

    /// <summary>
    /// Used by the parked constructor to switch all four engines off together.
    /// </summary>
    public void setStartEngineState(Engine.EngineState state) {
        startEngine1State = startEngine2State = startEngine3State = startEngine4State = state;
    }
}
