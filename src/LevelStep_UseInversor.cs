/*
 * A level step that highlights the current panel's throttle or engine control, and completes once
 * the speed is below targetSpeed and Inversori input has been above zero for more than half a
 * second in total.
 */
using UnityEngine;

public class LevelStep_UseInversor : LevelStep
{
    private float targetSpeed;
    SingleControlManager inversoriControl;
    float inversorUsedTime;

    public LevelStep_UseInversor(TextMessageEntity _message, float _speed, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        targetSpeed = _speed;
    }

    public override bool isAccomplished()
    {
        if (InputManager.ActiveInputManager.Inversori > 0)
        {
            // Time accumulates only on checks made while Inversori is above zero, and releasing
            // does not reset it, so short presses add up: 0.3 s plus 0.3 s passes.
            inversorUsedTime += Time.deltaTime;
        }
        return StateManager.ActiveStateManager.Speed < targetSpeed && inversorUsedTime > .5f;
    }

    public override void Init()
    {
        base.Init();
        // Cleared on each Init so that a reused step starts counting from zero.
        inversorUsedTime = 0f;
        int id = Level.ActiveLevel.CurrentPanelIndex;
        // Panel 3 and any index above 5 get no control, so nothing is highlighted.
        if (id == 0)
        {
            inversoriControl = Manager.instance.getControl("0_Throttle");
        }
        else if (id == 1)
        {
            inversoriControl = Manager.instance.getControl("1_Engine1");
        }
        else if (id == 2)
        {
            inversoriControl = Manager.instance.getControl("2_Throttle");
        }
        else if (id == 4)
        {
            inversoriControl = Manager.instance.getControl("4_Throttle");
        }
        else if (id == 5)
        {
            inversoriControl = Manager.instance.getControl("5_Throttle");
        }

        if (inversoriControl != null)
        {
            inversoriControl.Evidence("down");
        }
    }

    /// <summary>
    /// Only the highlight chosen in Init is stopped; the base version is not called.
    /// </summary>
    protected override void StopTutorial()
    {
        if (inversoriControl != null)
        {
            inversoriControl.StopEvidence();
        }
    }
}
