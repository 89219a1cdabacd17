// Stand-in for Unity's audio: sources play silently for their clip's length.
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; } = 44100;
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			// channels, _3D and stream are ignored and no sample data is kept, unlike Unity's
			// clip.
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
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
		public bool loop;
		public bool playOnAwake = true;
		public int priority = 128;
		[NonSerialized] bool playing, paused;
		[NonSerialized] float delay, oneShotLeft;
		[NonSerialized] float m_Time;

		public bool isPlaying { get { return !paused && ((playing && clip != null && clip.length > 0f && (loop || m_Time < clip.length)) || oneShotLeft > 0f); } }

		public void Play() { Play(0f); }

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

		public void Stop() { playing = paused = false; m_Time = 0f; oneShotLeft = 0f; }
		public void Pause() { if (playing) paused = true; }

		internal override void OnEnabled() { if (playOnAwake && clip != null) Play(); }

		internal override void OnDisabled() { Stop(); }

		internal override void EngineTick()
		{
			if (paused || AudioListener.pause) return;
			// Negative pitch still moves time forward here, where Unity plays the clip backwards.
			float dt = Time.deltaTime * Mathf.Abs(pitch);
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
