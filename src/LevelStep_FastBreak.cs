/*
 * An attempt starts on the first poll where Inversori and Airbrake are both above zero. It
 * succeeds if, before 13 s pass, Speed is under 154.33319 and AircraftPosition.y has risen more
 * than 914.4 above its start value.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_FastBreak : LevelStep
{
    private float startAlt;
    private float startBreak;


    public LevelStep_FastBreak(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public override void Init()
    {
        base.Init();
        startBreak = 0;
    }

    public override bool isAccomplished()
    {
        // startBreak 0 means no attempt is running; otherwise it holds the Time.time at which the
        // attempt began. After 13 s without success it returns to 0, so a later poll can start
        // over.
        if (startBreak == 0)
        {
            if (InputManager.ActiveInputManager.Inversori > 0 && InputManager.ActiveInputManager.Airbrake > 0)
            {
                startAlt = StateManager.ActiveStateManager.AircraftPosition.y;
                startBreak = Time.time;
                Debug.Log("START!:" + StateManager.ActiveStateManager.Speed);
            }
        }
        else
        {
            Debug.Log(string.Format("CHECK! {0:0} {1:0} {2:0}", Time.time - startBreak, StateManager.ActiveStateManager.Speed / 0.514444f, (StateManager.ActiveStateManager.AircraftPosition.y - startAlt) / 0.3048f));
            if (Time.time - startBreak < 13 && StateManager.ActiveStateManager.Speed < 154.33319f && StateManager.ActiveStateManager.AircraftPosition.y - startAlt > 914.4f)
                return true;
            if (Time.time - startBreak >= 13)
                startBreak = 0;
        }
        return false;
    }
}
