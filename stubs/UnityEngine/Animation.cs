// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, AnimationCurve and Gradient.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	[Serializable]
	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;
		public WrapMode preWrapMode = WrapMode.ClampForever;
		public WrapMode postWrapMode = WrapMode.ClampForever;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public Keyframe[] keys { get { return (Keyframe[])m_Keys.Clone(); } set { m_Keys = (value ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); } }
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float t = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
		}

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

		public int AddKey(Keyframe key)
		{
			keys = m_Keys.Concat(new[] { key }).ToArray();
			return Array.IndexOf(m_Keys, key);
		}

		public void MoveKey(int index, Keyframe key) { Keyframe[] k = keys; k[index] = key; keys = k; }
		public void RemoveKey(int index) { keys = m_Keys.Where((k, i) => i != index).ToArray(); }

		// Hermite interpolation between keys with their tangents, as Unity evaluates curves.
		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0) return 0f;
			Keyframe first = m_Keys[0], last = m_Keys[m_Keys.Length - 1];
			float span = last.time - first.time;
			if (span > 0f && (time < first.time || time > last.time))
			{
				WrapMode mode = time < first.time ? preWrapMode : postWrapMode;
				if (mode == WrapMode.Loop) time = first.time + Mathf.Repeat(time - first.time, span);
				else if (mode == WrapMode.PingPong) time = first.time + Mathf.PingPong(time - first.time, span);
			}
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

		public GradientColorKey[] colorKeys { get { return (GradientColorKey[])m_ColorKeys.Clone(); } set { m_ColorKeys = value.OrderBy(k => k.time).ToArray(); } }
		public GradientAlphaKey[] alphaKeys { get { return (GradientAlphaKey[])m_AlphaKeys.Clone(); } set { m_AlphaKeys = value.OrderBy(k => k.time).ToArray(); } }

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { this.colorKeys = colorKeys; this.alphaKeys = alphaKeys; }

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
		readonly List<(string path, Type type, string property, AnimationCurve curve)> curves = new List<(string, Type, string, AnimationCurve)>();
		float? m_Length;
		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy = true;

		public float length { get { return m_Length ?? (curves.Count == 0 ? 0f : curves.Max(c => c.curve.length > 0 ? c.curve[c.curve.length - 1].time : 0f)); } }
		public Bounds localBounds { get; set; }

		internal static AnimationClip Blank(string name, float length) { return new AnimationClip { name = name, m_Length = length }; }

		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			curves.RemoveAll(c => c.path == relativePath && c.type == type && c.property == propertyName);
			if (curve != null) curves.Add((relativePath, type, propertyName, curve));
		}

		public void ClearCurves() { curves.Clear(); }

		// Puts the animated values at the given time on the object's hierarchy.
		internal void SampleAnimation(GameObject go, float time)
		{
			foreach (var c in curves)
			{
				Transform t = string.IsNullOrEmpty(c.path) ? go.transform : go.transform.Find(c.path);
				Component target = t == null ? null : (c.type == typeof(Transform) ? t : t.GetComponent(c.type));
				if (target != null) SetProperty(target, c.property, c.curve.Evaluate(time));
			}
		}

		static void SetProperty(Component target, string property, float value)
		{
			string[] p = property.Split('.');
			if (target is Transform tr && p.Length == 2)
			{
				int i = "xyzw".IndexOf(p[1][0]);
				if (p[0] == "m_LocalPosition" || p[0] == "localPosition") { Vector3 v = tr.localPosition; v[i] = value; tr.localPosition = v; }
				else if (p[0] == "m_LocalScale" || p[0] == "localScale") { Vector3 v = tr.localScale; v[i] = value; tr.localScale = v; }
				else if (p[0] == "m_LocalRotation" || p[0] == "localRotation") { Quaternion q = tr.localRotation; q[i] = value; tr.localRotation = q; }
				else if (p[0].StartsWith("localEulerAngles")) { Vector3 v = tr.localEulerAngles; v[i] = value; tr.localEulerAngles = v; }
				return;
			}
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type ty = target.GetType(); ty != null; ty = ty.BaseType)
			{
				FieldInfo f = ty.GetField(p[0], all | BindingFlags.DeclaredOnly);
				if (f != null && f.FieldType == typeof(float)) { f.SetValue(target, value); return; }
				if (f != null && f.FieldType == typeof(bool)) { f.SetValue(target, value > 0.5f); return; }
				PropertyInfo pi = ty.GetProperty(p[0], all | BindingFlags.DeclaredOnly);
				if (pi != null && pi.CanWrite && pi.PropertyType == typeof(float)) { pi.SetValue(target, value); return; }
				if (pi != null && pi.CanWrite && pi.PropertyType == typeof(bool)) { pi.SetValue(target, value > 0.5f); return; }
			}
		}
	}

	public sealed class AnimationState
	{
		internal Animation owner;
		internal bool queued;
		public bool enabled;
		public float weight;
		public WrapMode wrapMode;
		public float time;
		public float speed = 1f;
		public int layer;
		public AnimationBlendMode blendMode;
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
		public float normalizedSpeed { get { return length > 0f ? speed / length : 0f; } set { speed = value * length; } }

		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }

		public static implicit operator bool(AnimationState exists) { return exists != null; }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool animatePhysics;
		public AnimationCullingType cullingType;
		public Bounds localBounds;

		public AnimationState this[string name] { get { return State(name, true); } }

		AnimationState State(string name, bool create)
		{
			AnimationState s = states.Find(x => x.name == name);
			if (s == null && create) s = Add(clip != null && clip.name == name ? clip : AnimationClip.Blank(name, 0f), name);
			return s;
		}

		AnimationState Add(AnimationClip clip, string name)
		{
			states.RemoveAll(x => x.name == name);
			AnimationState s = new AnimationState { owner = this, clip = clip, name = name, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode };
			states.Add(s);
			return s;
		}

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && s.enabled; }
		public int GetClipCount() { return states.Count; }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName) { if (clip != null) Add(clip, newName); }
		public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
		public void RemoveClip(AnimationClip clip) { states.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { return State(name, false)?.clip; }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return clip != null && Play(clip.name, mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in states)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Stop(o);
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1f); }
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; s.enabled = true; s.weight = targetWeight; }
		public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation, targetWeight); }

		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }

		public AnimationState PlayQueued(string animation, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
			else s.queued = true;
			return s;
		}

		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }

		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = State(name, false); if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.enabled = false; s.queued = false; s.time = 0f; }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.time = 0f; }

		public void Sample()
		{
			foreach (AnimationState s in states)
				if (s.enabled && s.clip != null) s.clip.SampleAnimation(gameObject, s.time);
		}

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
				WrapMode mode = s.wrapMode;
				float sampleAt = mode == WrapMode.Loop && len > 0f ? Mathf.Repeat(s.time, len) : mode == WrapMode.PingPong && len > 0f ? Mathf.PingPong(s.time, len) : Mathf.Clamp(s.time, 0f, len);
				s.clip?.SampleAnimation(gameObject, sampleAt);
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong) continue;
				if (mode == WrapMode.ClampForever) { s.time = Mathf.Clamp(s.time, 0f, len); continue; }
				if ((s.speed >= 0f && s.time >= len) || (s.speed < 0f && s.time <= 0f))
				{
					Stop(s);
					AnimationState next = states.Find(x => x.queued);
					if (next != null && !isPlaying) { next.queued = false; Play(next.name); }
				}
			}
		}

		internal override void OnCloned(Component original)
		{
			states = ((Animation)original).states.Select(s => new AnimationState { owner = this, clip = s.clip, name = s.name, wrapMode = s.wrapMode, speed = s.speed, layer = s.layer, weight = s.weight, time = s.time, enabled = s.enabled, blendMode = s.blendMode }).ToList();
		}
	}
}
