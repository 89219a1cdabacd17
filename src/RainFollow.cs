/*
 * Runs rain and lightning around the active aircraft. While the aircraft is below cloud height
 * plus 800, it plays the particles and audio and keeps the emitter above and ahead of the
 * aircraft, tilted with speed. Lightning runs as a loop: an Invoke after 6 to 14 whole seconds
 * calls startThunder, which starts a short flash. During the flash Update flickers the ambient
 * light, then restores the weather's ambient color and schedules the next strike. Leaving the rain
 * zone cancels any pending strike.
 */
using UnityEngine;

public class RainFollow : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance woke last.
    /// </summary>
    public static RainFollow instance;
    public float AngleForVelocity = 45f;
    public bool Storm = false;
    public AudioSource ThunderAudio;
    [HideInInspector]
    public bool IsRaining = false;
    protected bool thunder = false;
    protected float thunderTime;

    void Awake()
    {
        instance = this;
    }


    void Update()
    {
        if (Level.ActiveLevel.ActiveAircraft.transform.position.y < WeatherSet.ActiveWeatherSet.CloudsHeight+800)
        {
            if (particleSystem.isStopped)
            {
                particleSystem.Play();
                // Scheduled only on the switch from stopped to playing, so one thunder chain runs
                // per rain spell.
                Invoke("startThunder", Random.Range(6, 15));
            }

            IsRaining = true;

            if (audio && !audio.isPlaying)
            {
                audio.Play();
            }

            // The forward offset grows with speed: 30 ahead at Speed 0 and 60 ahead at Speed 150.
            transform.position = Level.ActiveLevel.ActiveAircraft.transform.position + Vector3.up * 50 + Level.ActiveLevel.ActiveAircraft.transform.forward * (30f + StateManager.ActiveStateManager.Speed / 150f * 30f);
            // The tilt beyond vertical is capped at 90. With the default 45 and Velocita 75, the
            // rain leans 22.5 degrees.
            transform.eulerAngles = new Vector3(90 + Mathf.Min(90, (Level.ActiveLevel.ActiveAircraft.Velocita / 150f) * AngleForVelocity), Level.ActiveLevel.ActiveAircraft.transform.eulerAngles.y, 0);
        }
        else
        {
            if (particleSystem.isPlaying)
            {
                particleSystem.Stop();
                CancelInvoke();

                if (thunder)
                {
                    thunder = false;
                    RenderSettings.ambientLight = WeatherSet.ActiveWeatherSet.AmbientLightColor;
                }
            }

            IsRaining = false;

            if (audio && audio.isPlaying)
            {
                audio.Stop();
            }
        }

        if (thunder)
        {
            thunderTime -= Time.deltaTime;

            if (thunderTime < 0)
            {
                thunder = false;
                RenderSettings.ambientLight = WeatherSet.ActiveWeatherSet.AmbientLightColor;
                Invoke("startThunder", Random.Range(6, 15));
            }

            else
            {
                float l = Random.Range(0f, 1f);

                // Picks a new random gray between white and black each frame, which makes the
                // flicker.
                RenderSettings.ambientLight = Color.white - new Color(l, l, l);
            }

        }
    }

    void startThunder()
    {
        if (ThunderAudio != null && Random.value > 0.8f)
            ThunderAudio.Play();

        thunder = true;
        thunderTime = Random.Range(0.5f, 0.8f);
    }
}
