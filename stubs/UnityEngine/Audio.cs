// Stand-in for Unity's audio: sources play silently for their clip's length.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioClip : Object
	{
		float[] data = new float[0];
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		public bool isReadyToPlay { get { return true; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool GetData(float[] data, int offsetSamples)
		{
			Array.Copy(this.data, Math.Min(offsetSamples * channels, this.data.Length), data, 0, Math.Min(data.Length, Math.Max(0, this.data.Length - offsetSamples * channels)));
			return true;
		}

		public bool SetData(float[] data, int offsetSamples)
		{
			Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public float pan;
		public float panLevel = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerPause;
		public bool ignoreListenerVolume;
		public bool bypassEffects;
		public int priority = 128;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public float dopplerLevel = 1f;
		public float spread;
		public AudioRolloffMode rolloffMode;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float delay, oneShotLeft;
		[NonSerialized] float m_Time;

		public float time { get { return m_Time; } set { m_Time = Mathf.Max(0f, value); } }
		public int timeSamples { get { return clip != null ? (int)(m_Time * clip.frequency) : 0; } set { if (clip != null) m_Time = (float)value / clip.frequency; } }
		public bool isPlaying { get { return !paused && ((playing && clip != null && clip.length > 0f && (loop || m_Time < clip.length)) || oneShotLeft > 0f); } }

		public void Play() { Play(0f); }
		public void Play(ulong delay) { Play(clip != null ? (float)delay / clip.frequency : 0f); }
		public void PlayDelayed(float delay) { Play(delay); }

		void Play(float delay)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Can not play a disabled audio source");
				return;
			}
			if (!paused) m_Time = 0f;
			paused = false;
			playing = true;
			this.delay = delay;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length); }
		public void Stop() { playing = paused = false; m_Time = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) paused = true; }
		public void UnPause() { paused = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource>();
			s.clip = clip;
			s.volume = volume;
			s.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}

		internal override void OnEnabled() { if (playOnAwake && clip != null) Play(); }

		internal override void OnDisabled() { Stop(); }

		internal override void EngineTick()
		{
			if (paused || (AudioListener.pause && !ignoreListenerPause)) return;
			float dt = (ignoreListenerPause ? Time.unscaledDeltaTime : Time.deltaTime) * Mathf.Abs(pitch);
			oneShotLeft = Mathf.Max(0f, oneShotLeft - dt);
			if (!playing) return;
			if (delay > 0f) { delay -= dt; return; }
			m_Time += dt;
			float len = clip != null ? clip.length : 0f;
			if (loop && len > 0f) m_Time = Mathf.Repeat(m_Time, len);
			else if (m_Time >= len) { playing = false; m_Time = 0f; }
		}
	}
}
