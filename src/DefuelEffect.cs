/*
 * Fades a trail and a looping sound in and out while fuel is dumped. Each Defuel call holds the
 * request for only 0.25 seconds, so callers must keep calling it. LateUpdate ramps one 0-to-1
 * level up while the request holds and down after it lapses; that level drives both the audio
 * volume and the trail end width. The component disables itself once fully faded, and during
 * replay DefuelReplay drives the same level instead.
 */
using UnityEngine;

public class DefuelEffect : MonoBehaviour
{

    public enum DefuelEffectState
    {
        Off,
        Moving,
        On
    }

    public DefuelEffectState state;
    private float currentPos;
    public bool defuel;
    private TrailRenderer trail;
    public float TrailMaxSize = 7f;
    private float ExipiryDefuelNotification = -99f;

    /// <summary>
    /// The effect starts hidden, silent and disabled, so LateUpdate first runs only after Defuel
    /// re-enables it.
    /// </summary>
    void Awake()
    {
        trail = GetComponent<TrailRenderer>();
        trail.endWidth = currentPos * TrailMaxSize;
        trail.enabled = false;
        state = DefuelEffectState.Off;
        currentPos = 0;
        audio.volume = 0;
        defuel = false;
        enabled = false;
    }

    void LateUpdate()
    {
        if(Master.Replay)
            return;

        if (defuel)
        {
            if (state == DefuelEffectState.Off)
            {
                trail.enabled = true;
                currentPos = 0;
                audio.volume = 0;
                audio.Play();
                state = DefuelEffectState.Moving;
            }

            // At 0.5 per second a full fade-in takes two seconds; Clamp01 makes the exact
            // comparison with 1 reachable.
            currentPos = Mathf.Clamp01(currentPos + Time.deltaTime * 0.5f);
            audio.volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;            

            if(currentPos==1)
            {
                state = DefuelEffectState.On;
            }
        }
        else
        {         
            currentPos = Mathf.Clamp01(currentPos - Time.deltaTime * 0.5f);
            audio.volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;   
            if(currentPos==0)
            {
                state = DefuelEffectState.Off;
                audio.volume = 0;
                trail.endWidth = 0;
                audio.Stop();
                enabled = false;
            }
        }

        // Checked after the ramp, so the frame of the last Defuel call still fades in; the
        // fade-out starts about 0.25 s after calls stop.
        if(Time.time>ExipiryDefuelNotification)
        {
            defuel = false;
        }
    }

    public float Defuel()
    {
        defuel = true;
        enabled=true;
        ExipiryDefuelNotification = Time.time + 0.25f;
        return currentPos;
    }

    public void DefuelReplay(bool defuel)
    {
        if (defuel && !audio.isPlaying)
            audio.Play();

        if (!defuel && audio.isPlaying)
            audio.Stop();
        

        if (defuel && currentPos < 1f)
        {
            // Replay ramps at twice the live rate, one full unit per second.
            currentPos = Mathf.Clamp01(currentPos + Time.deltaTime);
            audio.volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
        }
        if (!defuel && currentPos > 0f)
        {
            currentPos = Mathf.Clamp01(currentPos - Time.deltaTime);
            audio.volume = currentPos;
            trail.endWidth = currentPos * TrailMaxSize;
        }
    }
}
