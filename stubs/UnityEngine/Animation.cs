// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, AnimationCurve and Gradient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); } }
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}

		// Hermite interpolation between keys with their tangents, as Unity evaluates curves.
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0f;
			Keyframe first = m_Keys[0], last = m_Keys[m_Keys.Length - 1];
			float span = last.time - first.time;
			if (time <= first.time) return first.value;
			if (time >= last.time) return last.value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	[Serializable]
	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	[Serializable]
	public struct GradientAlphaKey
	{
		public float alpha;
		public float time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	[Serializable]
	public class Gradient
	{
		GradientColorKey[] m_ColorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
		GradientAlphaKey[] m_AlphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

		public Color Evaluate(float time)
		{
			Color c = Blend(m_ColorKeys.Select(k => (k.time, (Vector4)k.color)).ToArray(), time);
			c.a = Blend(m_AlphaKeys.Select(k => (k.time, new Vector4(k.alpha, 0f, 0f, 0f))).ToArray(), time).x;
			return c;
		}

		static Vector4 Blend((float time, Vector4 v)[] keys, float t)
		{
			if (keys.Length == 0) return Vector4.one;
			if (t <= keys[0].time) return keys[0].v;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time) return Vector4.Lerp(keys[i - 1].v, keys[i].v, (t - keys[i - 1].time) / Mathf.Max(keys[i].time - keys[i - 1].time, 1E-06f));
			return keys[keys.Length - 1].v;
		}
	}

	public sealed class AnimationClip : Object
	{
		float? m_Length;

		public float length { get { return m_Length ?? 0f; } }

		internal static AnimationClip Blank(string name, float length) { return new AnimationClip { name = name, m_Length = length }; }
	}

	public sealed class AnimationState
	{
		public bool enabled;
		public float time;
		public float speed = 1f;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		public static implicit operator bool(AnimationState exists) { return exists != null; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		public AnimationState this[string name] { get { return State(name, true); } }

		AnimationState State(string name, bool create)
		{
			AnimationState s = states.Find(x => x.name == name);
			// An unknown name gets a new state here, using the component's clip if the names match
			// or else a blank zero-length clip, whereas Unity's indexer returns null.
			if (s == null && create) s = Add(clip != null && clip.name == name ? clip : AnimationClip.Blank(name, 0f), name);
			return s;
		}

		AnimationState Add(AnimationClip clip, string name)
		{
			states.RemoveAll(x => x.name == name);
			AnimationState s = new AnimationState { clip = clip, name = name };
			states.Add(s);
			return s;
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && s.enabled; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>
		/// The mode is ignored, every other state is stopped and rewound, and the result is always
		/// true, where Unity returns false when it has no clip of that name.
		/// </summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states)
				if (o != s) Stop(o);
			s.enabled = true;
			return true;
		}

		public void Blend(string animation) { Blend(animation, 1f); }
		/// <summary>
		/// targetWeight is ignored and the state is only enabled, unlike Unity, which fades its
		/// weight toward the target.
		/// </summary>
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; s.enabled = true; }

		public void Stop(string name) { AnimationState s = State(name, false); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.time = 0f; }

		internal override void OnEnabled()
		{
			if (clip != null && State(clip.name, false) == null) Add(clip, clip.name);
			if (playAutomatically && clip != null) Play();
		}

		internal override void EngineTick()
		{
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled) continue;
				s.time += Time.deltaTime * s.speed;
				float len = s.length;
				// Each state stops and rewinds on reaching its end, so nothing loops, unlike
				// Unity, where a Loop wrap mode repeats the clip.
				if ((s.speed >= 0f && s.time >= len) || (s.speed < 0f && s.time <= 0f))
				{
					Stop(s);
				}
			}
		}

		internal override void OnCloned(Component original)
		{
			states = ((Animation)original).states.Select(s => new AnimationState { clip = s.clip, name = s.name, speed = s.speed, time = s.time, enabled = s.enabled }).ToList();
		}
	}
}
