/*
 * Damages one engine of the active aircraft when the step starts. It can switch the engine off,
 * break it by a damage amount, or set it on fire, and these effects can combine.
 */
using UnityEngine;

public class LevelStep_DamageMotor : LevelStep
{
    public enum DamageType
    {
        //Spegnere il motore
        Stop,
        //Danneggiare il motore
        Damage,
        //Far esplodere il motore
        Explode,
    }

    private int engineIndex;
    private DamageType damageType;
    private float damage;

    public LevelStep_DamageMotor(int _engineIndex, DamageType _damageType, float _damage = 0)
        : base(null)
    {
        // Sets the base timing fields: no start delay and 1.5 for the audio-clip delay. The clip
        // name engineOff is set below.
        delayFromStart = 0;
        delayFromAudioClip = 1.5f;

        engineIndex = _engineIndex;
        damageType = _damageType;
        damage = _damage;

        audioClipName = "engineOff";
    }

    public override void Init()
    {
        base.Init();

        Engine engine = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex];

        if (damageType == DamageType.Stop)
        {
            // Switch names use a 1-based suffix, so engineIndex 0 looks up 1_EngineSwitch1. Both
            // the cockpit switch and the input state are turned off.
            SingleControlManager_Switch myswitch = (Manager.instance.getControl("1_EngineSwitch" + (engineIndex+1).ToString()) as SingleControlManager_Switch);
            myswitch.Checked = false;
            InputManager.ActiveInputManager.setEngineSwitch(engineIndex, false);
            engine.SmokePuff();
        }

        if (damage > 0)
        {
            engine.BrokeEngine(damage);
        }

        if (damageType == DamageType.Explode)
        {
            engine.FireEngine(1);
        }
    }
}
