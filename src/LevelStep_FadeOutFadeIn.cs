/*
 * Starts a fade when the step begins and completes when the fade helper calls end. Init resets
 * ended, then creates a FADER GameObject with a FadeOutFadeInStepSupport. Its timings derive from
 * fadeTime: a fadeTime of 0.5 gives 0.5 to fade and 1 for both timeToStart and timeBlacked.
 */
using UnityEngine;

public class LevelStep_FadeOutFadeIn : LevelStep
{
    float fadeTime;
    bool ended;


    public LevelStep_FadeOutFadeIn(TextMessageEntity _message, float _fadeTime, string _tutorialControlName = null, string _tutorialVerb = null, TextMessagePool _solicitMessagesPool = null) :
        base(_message, _tutorialControlName, _tutorialVerb, _solicitMessagesPool)
    {
        fadeTime = _fadeTime;
    }

    public override void Init()
    {
        ended = false;
        base.Init();

        GameObject FaderGO = new GameObject();
        FaderGO.name = "FADER";

        FadeOutFadeInStepSupport faderSupport = FaderGO.AddComponent<FadeOutFadeInStepSupport>();
        faderSupport.timeToFade = fadeTime;
        faderSupport.timeToStart = fadeTime * 2;
        faderSupport.timeBlacked = fadeTime * 2;
        faderSupport.caller = this;
    }

    public override bool isAccomplished()
    {
        return ended;
    }

    public void end()
    {
        ended = true;
    }
}
