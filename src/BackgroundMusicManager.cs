/*
 * Plays background music through the GameObject's AudioSource and moves between clips with volume
 * fades, driven by a small state machine held in the state field. The static calls (FadeToMusic,
 * Stop, StopNow and the property setters) act on the single instance registered in Awake. They
 * only set a target, a start time and a new state; Update then advances the fade each frame, and
 * switches or stops the clip when the volume reaches zero. Settings are loaded from PlayerPrefs in
 * Awake and written back by the setters, which re-run InternalSetState so a change takes effect
 * even mid-fade.
 */
using UnityEngine;

public class BackgroundMusicManager : MonoBehaviour {

	/// <summary>
	/// Clips by index; loopClip is read at the same index to set AudioSource.loop, so FadeToMusic
	/// and the unmute path need an index that is valid in both arrays.
	/// </summary>
	public AudioClip[] audioClips;
	public bool[] loopClip;

	/// <summary>
	/// Clip to start after the current one fades out, or when music is re-enabled from Muted;
	/// FadeToMusic records it even while muted.
	/// </summary>
	private int nextClip;
	private int currentClip;

	/// <summary>
	/// Target volume for fade-ins: 0 when music is disabled, otherwise the stored music volume.
	/// </summary>
	private float maxMusicVolume;
	/// <summary>
	/// Fade start in Time.realtimeSinceStartup seconds, so fades still progress when Time.timeScale
	/// is 0.
	/// </summary>
	private float fadeStart;
	private float fadeFrom;
	private float fadeTo;

	public BackgroundMusicManagerState state;

	public float FadeTime = 1f;

	/// <summary>
	/// Fade duration used instead of FadeTime whenever the current clip does not loop.
	/// </summary>
	public float FadeTimeForNotLooping = 0.1f;

	private const string MusicVolumeKey = "MusicVolume";
	private static BackgroundMusicManager instance;

	private static float musicVolume;
	private static bool musicEnabled;
	private static bool soundOn = true;

    public static bool AudioRadioEnabled = true;

	void Awake() {
		// Keeps the manager alive across scene loads; instance points at the most recently
		// awakened manager.
		DontDestroyOnLoad(transform.gameObject);

		instance = this;
		// Defaults are volume 0.3 with music, radio and sound on. MusicEnabled counts as on only
		// when stored as "1"; the setter stores an empty string for off.
		musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.3f);
		musicEnabled = PlayerPrefs.GetString("MusicEnabled", "1") == "1";
		AudioRadioEnabled = PlayerPrefs.GetString("AudioRadioEnabled", "1") == "1";
		soundOn = PlayerPrefs.GetInt("SoundOn", 1) == 1;

		if (!musicEnabled) {
			maxMusicVolume = 0f;
		} else {
			maxMusicVolume = MusicVolume;
		}
		// 0 is the highest AudioSource priority, so other sources are culled before the music.
		audio.priority = 0;
		nextClip = 0;
		// With music on, clip 0 starts silent and fades in. Because fadeStart is 0, the fade is
		// timed from application start: if more than the fade time has already passed, the first
		// Update brings it straight to full volume.
		if (maxMusicVolume > 0) {
			audio.volume = 0f;
			fadeFrom = 0f;
			fadeTo = maxMusicVolume;
			currentClip = 0;
			if (currentClip < audioClips.Length) {
				audio.clip = audioClips[currentClip];
			}
			if (currentClip < loopClip.Length) {
				audio.loop = loopClip[currentClip];
			}
			audio.Play();
			state = BackgroundMusicManagerState.FadeIn;
			fadeStart = 0f;
		} else {
			state = BackgroundMusicManagerState.Muted;
		}
		InternalSetCameraListener();
	}

	void OnLevelWasLoaded() {
		InternalSetCameraListener();
	}

	void Start() {
		fadeStart = 0f;
	}

	/// <summary>
	/// Precondition: index is valid in audioClips and loopClip. From Stopped the clip starts at
	/// once with a fade-in. A repeat of the current clip is ignored. Otherwise the index goes into
	/// nextClip, and from FadeIn, FadeToStop or Playing a fade-out from the current volume begins,
	/// after which Update swaps the clips.
	/// </summary>
	private void InternalFadeToMusic(int index) {
		if (state == BackgroundMusicManagerState.Stopped) {
			currentClip = index;
			audio.clip = audioClips[currentClip];
			audio.loop = loopClip[currentClip];
			audio.volume = 0f;
			fadeFrom = 0f;
			fadeTo = maxMusicVolume;
			fadeStart = Time.realtimeSinceStartup;
			audio.Play();
			state = BackgroundMusicManagerState.FadeIn;
			return;
		}
		if (index == currentClip) {
			return;
		}
		nextClip = index;
		
		if (state == BackgroundMusicManagerState.FadeToStop) {
			state = BackgroundMusicManagerState.FadeToOtherClip;
			fadeFrom = audio.volume;
			fadeTo = 0f;
			fadeStart = Time.realtimeSinceStartup;
			return;
		}
		
		if (state == BackgroundMusicManagerState.FadeIn) {
			fadeFrom = audio.volume;
			fadeTo = 0f;
			fadeStart = Time.realtimeSinceStartup;
			state = BackgroundMusicManagerState.FadeToOtherClip;
			return;
		}
		// While muting or already switching, only nextClip changes: a running switch ends on the
		// latest request, and a mute keeps it for the Muted branch of InternalSetState.
		if (state == BackgroundMusicManagerState.FadeToMute) {
			return;
		}
		if (state == BackgroundMusicManagerState.FadeToOtherClip) {
			return;
		}
		if (state == BackgroundMusicManagerState.Playing) {
			state = BackgroundMusicManagerState.FadeToOtherClip;
			fadeFrom = audio.volume;
			fadeTo = 0f;
			fadeStart = Time.realtimeSinceStartup;
			return;
		}
		if (state == BackgroundMusicManagerState.Muted) {
			return;
		}
	}

	/// <summary>
	/// Throws when no manager has run Awake, so every static entry point needs the manager in a
	/// loaded scene.
	/// </summary>
	private static BackgroundMusicManager getSelf() {
		if (instance == null) {
			throw new UnityException("Background Music Manager is not in the scene");
		}
		return instance;
	}

	public static void FadeToMusic(int index) {
		getSelf().InternalFadeToMusic(index);
	}

	public static void SetCameraListener() {
		getSelf().InternalSetCameraListener();
	}

	private void InternalSetCameraListener() {
		// Sound on sets both the Unity listener and the NGUI volume to 1, and off sets them to 0;
		// music volume is separate and is set on the AudioSource.
		NGUITools.soundVolume = AudioListener.volume = soundOn ? 1 : 0;
	}

	/// <summary>
	/// Stops playback at once without a fade and leaves state unchanged.
	/// </summary>
	private void InternalStopNow() {
		audio.Stop();
	}

	public static void StopNow() {
		getSelf().InternalStopNow();
	}

	/// <summary>
	/// Fades out only if the given clip is the one Playing; during a fade, or with another clip
	/// playing, this call does nothing.
	/// </summary>
	public void InternalStop(int index) {
		if (state == BackgroundMusicManagerState.Playing) {
			if (currentClip == index) {
				InternalStop();
			}
		}
	}

	/// <summary>
	/// Fades from the current volume to zero, after which Update stops the source and sets Stopped;
	/// it runs from any state.
	/// </summary>
	public void InternalStop() {
		fadeFrom = audio.volume;
		fadeTo = 0f;
		fadeStart = Time.realtimeSinceStartup;
		state = BackgroundMusicManagerState.FadeToStop;
	}

	public static void Stop() {
		getSelf().InternalStop();
	}

	public static void Stop(int index) {
		getSelf().InternalStop(index);
	}

	public static float MusicVolume {
		get { return musicVolume; }
		set {
			// Only a real change is saved and applied; the static and the preference are written
			// before getSelf, so they persist even when getSelf throws.
			if (musicVolume != value) {
				musicVolume = value;
                PlayerPrefs.SetFloat(MusicVolumeKey, value);
				getSelf().InternalSetState(soundOn, musicEnabled, musicVolume);
			}
		}
	}

	public static bool SoundOn {
		get { return soundOn; }
		set {
			if (soundOn != value) {
				soundOn = value;
				if (soundOn) {
                    PlayerPrefs.SetInt("SoundOn", 1);
				} else {
                    PlayerPrefs.SetInt("SoundOn", 0);
				}
				getSelf().InternalSetState(soundOn, musicEnabled, musicVolume);
			}
		}
	}

	public static bool MusicEnabled {
		get { return musicEnabled; }
		set {
			// Unlike the other setters, this one saves and applies even when the value is
			// unchanged.
			musicEnabled = value;
            
            if (musicEnabled)
            {
                PlayerPrefs.SetString("MusicEnabled", "1");
            }
            else
            {
                PlayerPrefs.SetString("MusicEnabled", string.Empty);
            }
			
			getSelf().InternalSetState(soundOn, musicEnabled, musicVolume);
		}
	}

	/// <summary>
	/// Recomputes maxMusicVolume and adjusts the running fade. FadeIn retargets. FadeToMute fades
	/// back up from the current volume, or snaps when it is already at the target. Playing sets the
	/// volume directly or starts a fade to mute. Muted starts nextClip with a fade-in.
	/// FadeToOtherClip is left alone, because its fade-in reads maxMusicVolume when it swaps clips.
	/// Stopped and FadeToStop are not changed.
	/// </summary>
	private void InternalSetState(bool _soundOn, bool _musicEnabled, float _musicVolume) {
		soundOn = _soundOn;
		musicEnabled = _musicEnabled;
		musicVolume = _musicVolume;
		
		if (!musicEnabled) {
			maxMusicVolume = 0f;
		} else {
			maxMusicVolume = MusicVolume;
		}
		
		InternalSetCameraListener();
		
		if (state == BackgroundMusicManagerState.FadeIn) {
			fadeTo = maxMusicVolume;
			return;
		}
		if (state == BackgroundMusicManagerState.FadeToMute) {
			if (maxMusicVolume > 0) {
				if (maxMusicVolume > audio.volume) {
					state = BackgroundMusicManagerState.FadeIn;
					fadeFrom = audio.volume;
					fadeTo = maxMusicVolume;
					fadeStart = Time.realtimeSinceStartup;
				} else {
					fadeTo = maxMusicVolume;
					audio.volume = maxMusicVolume;
					state = BackgroundMusicManagerState.Playing;
				}
			}
			return;
		}
		if (state == BackgroundMusicManagerState.FadeToOtherClip) {
			return;
		}
		if (state == BackgroundMusicManagerState.Playing) {
			if (maxMusicVolume > 0) {
				audio.volume = maxMusicVolume;
			} else {
				fadeFrom = audio.volume;
				fadeTo = 0f;
				fadeStart = Time.realtimeSinceStartup;
				state = BackgroundMusicManagerState.FadeToMute;
			}
			return;
		}
		if (state == BackgroundMusicManagerState.Muted) {
			if (maxMusicVolume > 0) {
				currentClip = nextClip;
				audio.clip = audioClips[currentClip];
				audio.loop = loopClip[currentClip];
				audio.volume = 0f;
				fadeFrom = 0f;
				fadeTo = maxMusicVolume;
				fadeStart = Time.realtimeSinceStartup;
				audio.Play();
				state = BackgroundMusicManagerState.FadeIn;
			}
			return;
		}
	}

	void Update() {
		if (state == BackgroundMusicManagerState.Muted) {
			return;
		}
		if (state == BackgroundMusicManagerState.Playing) {
			return;
		}
		
		// Example: with FadeTime 1 and a fade from 0.3 to 0 that started 0.5 s ago, Lerp gives
		// 0.15. A non-looping current clip uses FadeTimeForNotLooping instead.
		float fading = FadeTime;
		
		if (loopClip.Length > currentClip && !loopClip[currentClip]) {
			fading = FadeTimeForNotLooping;
		}
		
		if (state == BackgroundMusicManagerState.FadeIn) {
            float lerp = Mathf.Clamp01((Time.realtimeSinceStartup - fadeStart) / fading);
			float newVolume = Mathf.Lerp(fadeFrom, fadeTo, lerp);
			if (newVolume >= maxMusicVolume) {
				newVolume = maxMusicVolume;
				state = BackgroundMusicManagerState.Playing;
			}
			audio.volume = newVolume;
		}
		if (state == BackgroundMusicManagerState.FadeToMute) {
            // Mathf.Lerp clamps its factor, so after the fade time the volume lands exactly on 0
            // and the source stops; Muted keeps nextClip for when music is re-enabled.
            float virtualTime = (Time.realtimeSinceStartup - fadeStart) / fading;
			float newVolume = Mathf.Lerp(fadeFrom, fadeTo, virtualTime);
			if (newVolume <= 0f) {
				newVolume = 0f;
				state = BackgroundMusicManagerState.Muted;
				audio.volume = 0f;
				audio.Stop();
			}
			audio.volume = newVolume;
		}
		if (state == BackgroundMusicManagerState.FadeToStop) {
            float virtualTime = (Time.realtimeSinceStartup - fadeStart) / fading;
			float newVolume = Mathf.Lerp(fadeFrom, fadeTo, virtualTime);
			if (newVolume <= 0f) {
				newVolume = 0f;
				state = BackgroundMusicManagerState.Stopped;
				audio.volume = 0f;
				audio.Stop();
			}
			audio.volume = newVolume;
		}
		if (state == BackgroundMusicManagerState.FadeToOtherClip) {
            float virtualTime = (Time.realtimeSinceStartup - fadeStart) / fading;
			float newVolume = Mathf.Lerp(fadeFrom, fadeTo, virtualTime);
			// At zero the clip swaps to nextClip and a fade-in to maxMusicVolume starts at once;
			// the duration of that fade-in is chosen on the next Update, from the new clip's loop
			// flag.
			if (newVolume <= 0f) {
				newVolume = 0f;
				state = BackgroundMusicManagerState.FadeIn;
				fadeFrom = 0f;
				fadeTo = maxMusicVolume;
				fadeStart = Time.realtimeSinceStartup;
				audio.volume = 0f;
				audio.Stop();
				currentClip = nextClip;
				audio.clip = audioClips[currentClip];
				audio.loop = loopClip[currentClip];
				audio.Play();
			}
			audio.volume = newVolume;
		}
	}

}
