/*
 * Applies damage to the active aircraft's sensors, ASM and fuel tanks when the step starts,
 * choosing the components from a bit mask. Without a Damage object it sets isCurrentyDamaged on
 * each component the mask selects. With one, it replaces each selected component by that object.
 * isAccomplished is not overridden here, so completion is inherited.
 */
using UnityEngine;

public class LevelStep_Damage : LevelStep
{
    DamagesManager.DamageMask damageMask;
    Damage damage;

    public LevelStep_Damage(DamagesManager.DamageMask _damageMask, Damage _damage = null)
        : base(null)
    {
        damageMask = _damageMask;
        damage = _damage;
    }

    public override void Init()
    {
        DamagesManager damageManager = Level.ActiveLevel.ActiveAircraft.damageManager;

            // Each mask bit is tested independently, so SpeedSensor | LeftTank marks both
            // components. A mask with no matching bits changes nothing.
            if (damage == null)
            {
                if ((damageMask & DamagesManager.DamageMask.SpeedSensor) != 0)
                {
                    damageManager.speedSensor.isCurrentyDamaged = true;
                }
                if ((damageMask & DamagesManager.DamageMask.AltitudeSensor) != 0)
                {
                    damageManager.altitudeSensor.isCurrentyDamaged = true;
                }
                if ((damageMask & DamagesManager.DamageMask.ASM) != 0)
                {
                    damageManager.asm.isCurrentyDamaged = true;
                }
                if ((damageMask & DamagesManager.DamageMask.LeftTank) != 0)
                {
                    damageManager.leftTank.isCurrentyDamaged = true;
                }
                if ((damageMask & DamagesManager.DamageMask.RightTank) != 0)
                {
                    damageManager.rightTank.isCurrentyDamaged = true;
                }
            }
            else
            {
                // The same Damage instance is assigned to every selected slot. All of those slots
                // then refer to one object, so a change made through one slot shows in the others.
                if ((damageMask & DamagesManager.DamageMask.SpeedSensor) != 0)
                {
                    damageManager.speedSensor = damage;
                }
                if ((damageMask & DamagesManager.DamageMask.AltitudeSensor) != 0)
                {
                    damageManager.altitudeSensor = damage;
                }
                if ((damageMask & DamagesManager.DamageMask.ASM) != 0)
                {
                    damageManager.asm = damage;
                }
                if ((damageMask & DamagesManager.DamageMask.LeftTank) != 0)
                {
                    damageManager.leftTank = damage;
                }
                if ((damageMask & DamagesManager.DamageMask.RightTank) != 0)
                {
                    damageManager.rightTank = damage;
                }
            }
    }
}
