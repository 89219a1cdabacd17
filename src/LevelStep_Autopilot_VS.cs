/*
 * Completes once the vertical-speed autopilot is on and either its setting has matched targetVS
 * for more than one second in total, or, when needRaise is set, the aircraft has passed targetAlt.
 * isAccomplished is polled repeatedly, and setCorrectFor carries time across those polls.
 */
using UnityEngine;
using KGFUtils.Settings;

/// <summary>
/// Set Autopilot VS until a certain level Planned target altitude reach
/// </summary>
public class LevelStep_Autopilot_VS : LevelStep
{
    float targetAlt;
    float targetVS;
    bool forTakeoff;
    bool needRaise;
    /// <summary>
    /// Seconds summed from Time.deltaTime while vsTarget equalled targetVS. Only Init or the
    /// autopilot being off resets it; a mismatch does not.
    /// </summary>
    float setCorrectFor;

    public LevelStep_Autopilot_VS(TextMessageEntity _message, float _targetAlt,float _targetVS, bool _needRaise,bool _forTakeoff, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetAlt = _targetAlt;
        forTakeoff = _forTakeoff;
        needRaise = _needRaise;
        targetVS = _targetVS;
    }

    override public void Init()
    {
        base.Init();
        setCorrectFor = 0;
    }

    override public bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.isAutoPilot_VS_On)
        {
            if (!needRaise)
            {
                Debug.Log("targetVS CHECK:" + Level.ActiveLevel.ActiveAircraft.AutoPilot.vsTarget + " / " + targetVS);
                // Exact float equality is used. Matching time need not be continuous: 0.6 s, then
                // a change away, then 0.5 s more gives 1.1 s and completes.
                if (Level.ActiveLevel.ActiveAircraft.AutoPilot.vsTarget == targetVS)
                {
                    setCorrectFor += Time.deltaTime;
                }
                return setCorrectFor>1f;
            }
            else
            {
                // forTakeoff sets the direction: above targetAlt when true, below it otherwise.
                // Vertical speed is not read in this branch.
                if (forTakeoff)
                    return StateManager.ActiveStateManager.Altitude > targetAlt;
                else
                    return StateManager.ActiveStateManager.Altitude < targetAlt;
            }
        }
        else
        {
            setCorrectFor = 0;
            return false;
        }
    }
}
