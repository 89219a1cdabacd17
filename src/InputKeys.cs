/*
 * Keeps one KeyCode per named action in PlayerPrefs, keyed by strings such as "KeyGear". The
 * static constructor calls Load(false) once, which writes a default only for names with no saved
 * value, while Load(true) resets every listed name to its default. Readers then call getKeyCodeOf.
 * Defaults repeat across actions, for example E for KeyThrottleUp3, KeyFuelMoveL and KeyGearFront.
 */
using UnityEngine;

public class InputKeys
{
    /// <summary>
    /// Runs once, before the first instance or static member is used, so saved bindings stay and
    /// only absent ones are filled.
    /// </summary>
    static InputKeys()
    {
        Load(false);
    }

    /// <summary>
    /// Without forceDefault the stored value is written back unchanged, and the default is written
    /// only when the name is absent: if KeyGear holds 98, GetInt returns 98 and 98 is stored again;
    /// if it is missing, the int value of KeyCode.G is stored. Either way the name exists
    /// afterwards.
    /// </summary>
    private static void prepareDefault(string KeyCodeName, KeyCode keyCode, bool forceDefault = false)
    {
        if (forceDefault)
        {
            PlayerPrefs.SetInt(KeyCodeName, (int)keyCode);
        } else {
            PlayerPrefs.SetInt(KeyCodeName, PlayerPrefs.GetInt(KeyCodeName, (int)keyCode));
        }

    }

    /// <summary>
    /// Passing true discards every player rebinding for the names below; names not listed here are
    /// left untouched.
    /// </summary>
    public static void Load(bool forceDefault = false)
    {
        prepareDefault("KeyThrottleUp", KeyCode.Q, forceDefault);
        prepareDefault("KeyThrottleDown", KeyCode.A, forceDefault);
        prepareDefault("KeyThrottleUp2", KeyCode.W, forceDefault);
        prepareDefault("KeyThrottleDown2", KeyCode.S, forceDefault);
        prepareDefault("KeyThrottleUp3", KeyCode.E, forceDefault);
        prepareDefault("KeyThrottleDown3", KeyCode.D, forceDefault);
        prepareDefault("KeyThrottleUp4", KeyCode.R, forceDefault);
        prepareDefault("KeyThrottleDown4", KeyCode.F, forceDefault);
        prepareDefault("KeyFlapsUp", KeyCode.Plus, forceDefault);
        prepareDefault("KeyFlapsDown", KeyCode.Minus, forceDefault);
        prepareDefault("KeyGear", KeyCode.G, forceDefault);
        prepareDefault("KeyBrake", KeyCode.B, forceDefault);
        prepareDefault("KeyRudderLeft", KeyCode.V, forceDefault);
        prepareDefault("KeyRudderRight", KeyCode.N, forceDefault);
        prepareDefault("KeyEngineSwitch1", KeyCode.Y, forceDefault);
        prepareDefault("KeyEngineSwitch2", KeyCode.U, forceDefault);
        prepareDefault("KeyEngineSwitch3", KeyCode.I, forceDefault);
        prepareDefault("KeyEngineSwitch4", KeyCode.O, forceDefault);
        prepareDefault("KeyEngineStart1", KeyCode.H, forceDefault);
        prepareDefault("KeyEngineStart2", KeyCode.J, forceDefault);
        prepareDefault("KeyEngineStart3", KeyCode.K, forceDefault);
        prepareDefault("KeyEngineStart4", KeyCode.L, forceDefault);
        prepareDefault("KeyEngineFire1", KeyCode.Alpha7, forceDefault);
        prepareDefault("KeyEngineFire2", KeyCode.Alpha8, forceDefault);
        prepareDefault("KeyEngineFire3", KeyCode.Alpha9, forceDefault);
        prepareDefault("KeyEngineFire4", KeyCode.Alpha0, forceDefault);
        prepareDefault("KeyFuelMoveL", KeyCode.E, forceDefault);
        prepareDefault("KeyFuelMoveR", KeyCode.R, forceDefault);
        prepareDefault("KeyFuelJetL", KeyCode.W, forceDefault);
        prepareDefault("KeyFuelJetR", KeyCode.T, forceDefault);
        prepareDefault("KeyAPU", KeyCode.I, forceDefault);
        prepareDefault("KeyASM", KeyCode.O, forceDefault);
        prepareDefault("KeyAntiIce", KeyCode.K, forceDefault);
        prepareDefault("KeyAutoPilot", KeyCode.L, forceDefault);
		prepareDefault("KeyGearFront", KeyCode.E, forceDefault);
		prepareDefault("KeyGearBack", KeyCode.D, forceDefault);
		prepareDefault("KeyGearLeft", KeyCode.S, forceDefault);
		prepareDefault("KeyGearRight", KeyCode.F, forceDefault);
		prepareDefault("KeyILSRunway", KeyCode.I, forceDefault);
        prepareDefault("KeyHelp", KeyCode.Space, forceDefault);
        prepareDefault("KeyPanel0", KeyCode.Alpha1, forceDefault);
        prepareDefault("KeyPanel1", KeyCode.Alpha2, forceDefault);
        prepareDefault("KeyPanel2", KeyCode.Alpha3, forceDefault);
        prepareDefault("KeyPanel3", KeyCode.Alpha4, forceDefault);
        prepareDefault("KeyPanel4", KeyCode.Alpha5, forceDefault);
        prepareDefault("KeyPanel5", KeyCode.Alpha6, forceDefault);
		prepareDefault("KeyTimeUp", KeyCode.I, forceDefault);
        prepareDefault("KeyTimeDown", KeyCode.K, forceDefault);
    }

    /// <summary>
    /// A name never written to PlayerPrefs yields 0, which is KeyCode.None, so callers get None for
    /// any name Load does not cover.
    /// </summary>
    public static KeyCode getKeyCodeOf(string key)
    {
        return (KeyCode)PlayerPrefs.GetInt(key, 0);

    }

}
