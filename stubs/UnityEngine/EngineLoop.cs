// Stand-in for Unity's player loop: the one entry that the host and the tests drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<MonoBehaviour.Invocation> invokes = new List<MonoBehaviour.Invocation>();

		public static void Step(float seconds)
		{
			// Only whole frames run, rounded up, and the 1E-4 keeps float error from adding a
			// frame: 0.5 s at 1/60 gives 30 frames, 0.51 s gives 31.
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1E-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			Time.BeginFrame(FrameTime);
			Network.Process();
			CallStarts();
			while (Time.NextFixedStep())
			{
				try
				{
					foreach (MonoBehaviour mb in Running(s => s.FixedUpdate)) mb.Run(mb.Script.FixedUpdate);
					foreach (Rigidbody rb in components.OfType<Rigidbody>().ToArray()) if (rb.gameObject.activeInHierarchy && rb.gameObject.IsInScene) rb.Integrate(Time.fixedDeltaTime);
					StepCoroutines(Coroutine.Wait.Fixed);
				}
				finally { Time.EndFixedStep(); }
				CallStarts();
			}
			foreach (MonoBehaviour mb in Running(s => s.Update)) mb.Run(mb.Script.Update);
			StepCoroutines(Coroutine.Wait.Frame);
			RunInvokes();
			foreach (Component c in components.ToArray())
				if (Ticks(c) && !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy && c.gameObject.IsInScene) c.EngineTick();
			foreach (MonoBehaviour mb in Running(s => s.LateUpdate)) mb.Run(mb.Script.LateUpdate);
			StepCoroutines(Coroutine.Wait.EndOfFrame);
			// Nothing is drawn and OnGUI is never called between LateUpdate and the destroy pass,
			// unlike Unity's loop.
			ProcessDestroys();
			Application.ProcessLevelLoad();
			Input.EndFrame();
		}

		public static void Reset()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (go.transform.parent == null) DestroyGameObject(go);
			gameObjects.Clear();
			components.Clear();
			destroys.Clear();
			delayedDestroys.Clear();
			coroutines.Clear();
			invokes.Clear();
			FrameTime = 1f / 60f;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reload();
			Resources.Reset();
			Physics.Reset();
			Network.Reset();
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			RenderSettings.Reset();
			RenderTexture.active = null;
			QualitySettings.Reset();
		}

		// the started scripts in the scene that have the callback picked
		static IEnumerable<MonoBehaviour> Running(Func<MonoBehaviour.Callbacks, MethodInfo> pick)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.started && pick(mb.Script) != null && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsInScene)
					yield return mb;
		}

		static readonly Dictionary<Type, bool> ticks = new Dictionary<Type, bool>();

		// whether the component's type does engine work each frame (audio, animation, particles)
		static bool Ticks(Component c)
		{
			Type t = c.GetType();
			if (!ticks.TryGetValue(t, out bool v))
				ticks[t] = v = t.GetMethod("EngineTick", BindingFlags.Instance | BindingFlags.NonPublic).DeclaringType != typeof(Component);
			return v;
		}

		static void CallStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && mb.gameObject.IsInScene)
					{
						mb.CallStart();
						again = true;
					}
			}
		}

		static void StepCoroutines(Coroutine.Wait phase)
		{
			HashSet<Coroutine> stepped = new HashSet<Coroutine>();
			for (bool again = true; again;)
			{
				again = false;
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.owner.destroyed) c.done = true;
					if (!c.Ready(phase) || !stepped.Add(c)) continue;
					c.Step();
					again |= c.done;
				}
				coroutines.RemoveAll(c => c.done);
			}
		}

		static void RunInvokes()
		{
			foreach (MonoBehaviour.Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.time > Time.timeD || !invokes.Contains(i)) continue;
				if (i.repeatRate > 0f) i.time += i.repeatRate;
				else invokes.Remove(i);
				System.Reflection.MethodInfo m = Messages.FindNoArgs(i.owner.GetType(), i.methodName);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.methodName + " couldn't be called.");
				else Messages.Invoke(i.owner, m, null);
			}
		}

		static void ProcessDestroys()
		{
			foreach (KeyValuePair<float, Object> d in delayedDestroys.ToArray())
				if (d.Key <= Time.time)
				{
					delayedDestroys.Remove(d);
					Object.Destroy(d.Value);
				}
			while (destroys.Count > 0)
			{
				Object[] now = destroys.ToArray();
				destroys.Clear();
				foreach (Object o in now) if (!o.destroyed) o.DestroyNow();
			}
		}

		internal static void Awaken(Component c)
		{
			c.awoken = true;
			c.OnAwake();
			if (!c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy) c.OnEnabled();
		}

		internal static void ActivateTree(GameObject root)
		{
			foreach (Transform t in root.transform.SelfAndDescendants().ToArray())
			{
				GameObject go = t.gameObject;
				if (!go.activeInHierarchy || !go.IsInScene) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed) continue;
					if (!c.awoken) { c.awoken = true; c.OnAwake(); }
					if (!c.destroyed && c.isEnabled && go.activeInHierarchy) c.OnEnabled();
				}
			}
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && c.isEnabled && !c.destroyed) c.OnDisabled();
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
		}

		internal static void DestroyGameObject(GameObject root)
		{
			if (root.destroyed) return;
			Transform[] tree = root.transform.SelfAndDescendants().ToArray();
			bool[] active = tree.Select(t => t.gameObject.activeInHierarchy && t.gameObject.IsInScene).ToArray();
			for (int i = 0; i < tree.Length; i++)
				if (active[i])
					foreach (Component c in tree[i].gameObject.components.ToArray())
						if (c.awoken && c.isEnabled && !c.destroyed) c.OnDisabled();
			foreach (Transform t in tree)
				foreach (Component c in t.gameObject.components.ToArray())
				{
					if (c.awoken && !c.destroyed) c.OnDestroyed();
					c.destroyed = true;
					components.Remove(c);
				}
			root.transform.DetachFromParent();
			foreach (Transform t in tree)
			{
				t.gameObject.destroyed = true;
				gameObjects.Remove(t.gameObject);
			}
		}

		internal static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			if (c.awoken && c.isEnabled && c.gameObject.activeInHierarchy && c.gameObject.IsInScene) c.OnDisabled();
			if (c.awoken) c.OnDestroyed();
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			components.Remove(c);
		}

		internal static void SendToAll(string methodName, object value)
		{
			foreach (GameObject go in gameObjects.ToArray())
				if (go.IsInScene) Messages.Send(go, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
		}
	}
}
