/*
 * A level step that sets the thunder clip name on the base step and flickers the ambient light for
 * one second after Init, restoring the original color at the end.
 */
using UnityEngine;

public class LevelStep_Thunder : LevelStep
{
    Color originalAmbientColor;
    public LevelStep_Thunder(TextMessageEntity _message, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) : base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        audioClipName = "thunder";
        delayFromAudioClip = 0f;
    }

    public override void Init()
    {
        base.Init();
        originalAmbientColor = RenderSettings.ambientLight;
    }

    public override bool isAccomplished()
    {
        // While initTime is float.MaxValue the step waits without flickering.
        if (initTime == float.MaxValue)
        {
            return false;
        }
        if (Time.time - initTime > 1f)
        {
          RenderSettings.ambientLight = originalAmbientColor;
            return true;
        }
        // Each check subtracts a random grey level from white, so the ambient light jumps anywhere
        // between black and white until the second is up.
        float a = UnityEngine.Random.Range(0f, 1f);
        RenderSettings.ambientLight = UnityEngine.Color.white - new Color(
            a,
            a, a);
        return false;
    }

}
