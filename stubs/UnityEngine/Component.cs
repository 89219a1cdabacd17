// Stand-in for Unity's Component and Behaviour, and the SendMessage machinery.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		[NonSerialized] internal bool awoken;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }
		public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		internal virtual bool isEnabled { get { return true; } }
		internal virtual void OnAwake() { }
		internal virtual void OnEnabled() { }
		internal virtual void OnDisabled() { }
		internal virtual void OnDestroyed() { }
		internal virtual void OnCloned(Component original) { }
		internal virtual void EngineTick() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }

		internal override void DestroyNow() { EngineLoop.DestroyComponent(this); }

		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Animation animation { get { return m_GameObject.animation; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public ParticleSystem particleSystem { get { return m_GameObject.particleSystem; } }
		public NetworkView networkView { get { return m_GameObject.networkView; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;

		internal override bool isEnabled { get { return m_Enabled; } }

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!awoken || destroyed || !gameObject.activeInHierarchy || !gameObject.IsInScene) return;
				if (value) OnEnabled();
				else OnDisabled();
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
	}

	// Finds and calls a script's method by name, as Unity's SendMessage and Invoke do.
	static class Messages
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static MethodInfo[] Find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Methods))
					if (m.Name == name && !m.ContainsGenericParameters && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		internal static MethodInfo FindNoArgs(Type type, string name)
		{
			return Array.Find(Find(type, name), m => m.GetParameters().Length == 0);
		}

		internal static object Invoke(object target, MethodInfo m, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		internal static bool Send(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo[] ms = Array.FindAll(Find(c.GetType(), methodName), x => x.GetParameters().Length <= 1);
				if (ms.Length == 0) continue;
				MethodInfo m = Array.Find(ms, x => x.GetParameters().Length == (hasValue ? 1 : 0) && (!hasValue || Accepts(x.GetParameters()[0].ParameterType, value))) ?? ms[0];
				ParameterInfo[] ps = m.GetParameters();
				received = true;
				if (ps.Length == 1 && !hasValue)
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
					continue;
				}
				if (ps.Length == 1 && !Accepts(ps[0].ParameterType, value))
				{
					Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + "\nCalling function " + methodName + " with the wrong type of parameter.");
					continue;
				}
				Invoke(c, m, ps.Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver) NoReceiver(go, methodName);
			return received;
		}

		static bool Accepts(Type t, object value)
		{
			return value == null ? !t.IsValueType || Nullable.GetUnderlyingType(t) != null : t.IsInstanceOfType(value);
		}

		internal static void NoReceiver(GameObject go, string methodName)
		{
			Debug.LogError("SendMessage " + methodName + " has no receiver! (" + go.name + ")");
		}
	}
}
