/*
 * Waits for one engine to reach Started and hints at what blocks it: the switch being off, or the
 * last start failure being ToLate or ToFast. Init caches the engine, and both isAccomplished and
 * the hint check read that cached reference, so Init must run before either of them.
 */
using UnityEngine;
using KGFUtils.Settings;

public class LevelStep_EngineOneStart : LevelStep
{
    int engineIndex;
    TextMessagePool wrongTime_Low;
    TextMessagePool wrongTime_high;
    TextMessagePool engineOn;
    Engine engine;


    public LevelStep_EngineOneStart(TextMessageEntity _message, int _engineIndex, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        engineIndex = _engineIndex;
        wrongTime_Low = new TextMessagePool(14, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_low_a"),
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_low_b"),
        });
        wrongTime_high = new TextMessagePool(14, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_high_a"),
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_wrongtime_high_b"),
        });
        engineOn = new TextMessagePool(14, new TextMessageEntity[]{
            TextMessageEntity.CreateLocalized("msg_mss_01_enginestart_no_on"),
        });
    }

    public override void Init()
    {
        engine = Level.ActiveLevel.ActiveAircraft.goEngineManager[engineIndex];
        base.Init();
    }

    public override bool isAccomplished()
    {
        return engine.CurrentEngineState == Engine.EngineState.Started;
    }

    public override void chechForOtherSolicitMessage()
    {
        // The three checks are independent, so one call can show several hints, for example switch
        // off together with a ToLate failure.
        if (!InputManager.ActiveInputManager.getEngineSwitch(engineIndex))
        {
            engineOn.ShowIfCan();
        }
        if (engine.LastEngineStartFailure == Engine.EngineStartFailure.ToLate)
        {
            wrongTime_high.ShowIfCan();
        }
        if (engine.LastEngineStartFailure == Engine.EngineStartFailure.ToFast)
        {
            wrongTime_Low.ShowIfCan();
        }
    }

    /// <summary>
    /// Instead of the base behaviour, destroys the tutorial control's GameObject. Nothing happens
    /// when getTutorialControl returns null.
    /// </summary>
    protected override void StopTutorial ()
    {
        if (getTutorialControl() != null)
        {
            GameObject.Destroy(getTutorialControl().gameObject);
        }
    }
}
