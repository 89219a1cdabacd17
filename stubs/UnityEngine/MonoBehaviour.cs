// Stand-in for Unity's MonoBehaviour, coroutines, invokes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Until }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		internal Wait wait;
		internal int resumeFrame;
		internal double resumeTime;
		internal Func<bool> until;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		internal bool Ready(Wait phase)
		{
			if (done) return false;
			switch (wait)
			{
				case Wait.Frame: return phase == Wait.Frame && Time.frameCount >= resumeFrame;
				case Wait.Seconds: return phase == Wait.Frame && Time.frameCount >= resumeFrame && Time.timeD >= resumeTime;
				case Wait.Until: return phase == Wait.Frame && until();
				default: return phase == wait;
			}
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e);
				return;
			}
			object y = routine.Current;
			resumeFrame = Time.frameCount + 1;
			wait = Wait.Frame;
			if (y is WaitForSeconds ws) { wait = Wait.Seconds; resumeTime = Time.timeD + ws.m_Seconds; }
			else if (y is WaitForFixedUpdate) wait = Wait.Fixed;
			else if (y is WaitForEndOfFrame) wait = Wait.EndOfFrame;
			else if (y is Coroutine c) Until(() => c.done);
			else if (y is IEnumerator e) { Coroutine inner = owner.StartCoroutine(e); if (inner != null) Until(() => inner.done); }
			else if (y is WWW www) Until(() => www.isDone);
			else if (y is AsyncOperation op) Until(() => op.isDone);
		}

		void Until(Func<bool> condition) { wait = Wait.Until; until = condition; }
	}

	public class MonoBehaviour : Behaviour
	{
		// The script's own callbacks, looked up once per type.
		internal sealed class Callbacks
		{
			static readonly Dictionary<Type, Callbacks> all = new Dictionary<Type, Callbacks>();
			internal MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;

			internal static Callbacks Of(Type t)
			{
				if (all.TryGetValue(t, out Callbacks cb)) return cb;
				return all[t] = new Callbacks
				{
					Awake = Messages.FindNoArgs(t, "Awake"), Start = Messages.FindNoArgs(t, "Start"), Update = Messages.FindNoArgs(t, "Update"),
					FixedUpdate = Messages.FindNoArgs(t, "FixedUpdate"), LateUpdate = Messages.FindNoArgs(t, "LateUpdate"),
					OnEnable = Messages.FindNoArgs(t, "OnEnable"), OnDisable = Messages.FindNoArgs(t, "OnDisable"), OnDestroy = Messages.FindNoArgs(t, "OnDestroy")
				};
			}
		}

		internal sealed class Invocation
		{
			internal MonoBehaviour owner;
			internal string methodName;
			internal double time;
			internal float repeatRate;
		}

		[NonSerialized] internal bool started;
		[NonSerialized] Callbacks callbacks;

		internal Callbacks Script { get { return callbacks ?? (callbacks = Callbacks.Of(GetType())); } }

		internal void Run(MethodInfo m)
		{
			if (m != null) Messages.Invoke(this, m, null);
		}

		internal override void OnAwake() { Run(Script.Awake); }
		internal override void OnEnabled() { Run(Script.OnEnable); }
		internal override void OnDisabled() { Run(Script.OnDisable); }

		internal override void OnDestroyed()
		{
			Run(Script.OnDestroy);
			StopAllCoroutines();
			CancelInvoke();
		}

		internal void CallStart()
		{
			started = true;
			if (Script.Start == null) return;
			object r = Messages.Invoke(this, Script.Start, null);
			if (r is IEnumerator e) StartCoroutine(e);
		}

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time)
		{
			EngineLoop.invokes.Add(new Invocation { owner = this, methodName = methodName, time = Time.timeD + time, repeatRate = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.invokes.Add(new Invocation { owner = this, methodName = methodName, time = Time.timeD + time, repeatRate = repeatRate });
		}

		public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == (object)this && i.methodName == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo[] ms = Messages.Find(GetType(), methodName);
			MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? (ms.Length > 0 ? ms[0] : null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return StartCoroutine((IEnumerator)Messages.Invoke(this, m, args), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			EngineLoop.coroutines.Add(c);
			c.Step();
			return c;
		}

		/// <summary>
		/// Only the by-name form exists here, and it matches only coroutines started by name, whose
		/// methodName is set; Unity can also stop a coroutine given its IEnumerator or Coroutine.
		/// </summary>
		public void StopCoroutine(string methodName) { Stop(c => c.methodName == methodName); }
		public void StopAllCoroutines() { Stop(c => true); }

		void Stop(Predicate<Coroutine> match)
		{
			foreach (Coroutine c in EngineLoop.coroutines)
				if (c.owner == (object)this && match(c)) c.done = true;
			EngineLoop.coroutines.RemoveAll(c => c.done);
		}
	}
}
