/// <summary>
/// A level step that, on Init, turns off alarm music, fades the background music to clip 1, stops
/// the level timer and then runs the base Init.
/// </summary>
public class LevelStep_Success : LevelStep
{
    public LevelStep_Success(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
    }

    public override void Init()
    {   GUI_Alarm_Manager.instance.alarmMusicEnabled = false;
        BackgroundMusicManager.FadeToMusic(1);
        Level.ActiveLevel.timerEnabled = false;
        base.Init();
    }
}
