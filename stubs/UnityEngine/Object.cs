// Stand-in for Unity's Object: identity, destroy, instantiate and find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextID;
		[NonSerialized] internal int instanceID = --nextID;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool pendingDestroy;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		public int GetInstanceID() { return instanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override int GetHashCode() { return instanceID; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return CompareBaseObjects(this, (Object)other);
		}

		static bool CompareBaseObjects(Object lhs, Object rhs)
		{
			bool ln = (object)lhs == null || lhs.destroyed, rn = (object)rhs == null || rhs.destroyed;
			if (ln && rn) return true;
			if (ln || rn) return false;
			return ReferenceEquals(lhs, rhs);
		}

		public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
		public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
		public static implicit operator bool(Object exists) { return !CompareBaseObjects(exists, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0f) EngineLoop.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!obj.pendingDestroy) { obj.pendingDestroy = true; EngineLoop.destroys.Add(obj); }
		}

		internal virtual void DestroyNow() { destroyed = true; }

		/// <summary>
		/// This stub marks the root of whatever hierarchy the target sits in, whereas Unity's
		/// DontDestroyOnLoad acts only on root GameObjects, or components on them, and logs a
		/// warning for any other object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }

		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.gameObjects.ToArray())
			{
				if (!go || !go.activeInHierarchy || !go.IsInScene) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		internal virtual Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.instanceID = --nextID;
			copy.pendingDestroy = false;
			return copy;
		}
	}

	// Copies a GameObject hierarchy as Unity's Instantiate does: serialized fields, references inside the copy remapped.
	static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(go, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
			copy.name = go.name + "(Clone)";
			copy.transform.position = position ?? go.transform.position;
			copy.transform.rotation = rotation ?? go.transform.rotation;
			EngineLoop.ActivateTree(copy);
			return map[original];
		}

		static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfValue = source.activeSelf;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			Transform t = source.transform;
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				GameObject cc = CopyHierarchy(child.gameObject, map);
				cc.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool own = t.Assembly == engine;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || f.IsLiteral || f.FieldType.IsPointer) continue;
					if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (TryClone(f.GetValue(from), f.FieldType, map, 0, out object v)) f.SetValue(to, v);
					else if (own) f.SetValue(to, f.GetValue(from));
				}
			}
			to.OnCloned(from);
		}

		static bool TryClone(object value, Type type, Dictionary<Object, Object> map, int depth, out object result)
		{
			result = value;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(type))
			{
				if (value is Object o && map.TryGetValue(o, out Object m)) result = m;
				return true;
			}
			if (type.IsValueType) return true;
			if (typeof(Delegate).IsAssignableFrom(type) || depth > 7) return false;
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				if (value == null) return IsSerializable(et);
				Array src = (Array)value;
				if (src.Rank != 1) return false;
				Array dst = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					if (!TryClone(src.GetValue(i), et, map, depth + 1, out object e)) return false;
					dst.SetValue(e, i);
				}
				result = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type et = type.GetGenericArguments()[0];
				if (value == null) return IsSerializable(et);
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					if (!TryClone(item, et, map, depth + 1, out object e)) return false;
					dst.Add(e);
				}
				result = dst;
				return true;
			}
			if (!type.IsDefined(typeof(SerializableAttribute), false) || type.IsAbstract || type.IsInterface) return false;
			// A null field of a serializable class stays null in the copy here, whereas Unity's
			// serializer, which Instantiate goes through, fills such a field with a new instance.
			if (value == null) return true;
			object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
			for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsLiteral) continue;
					f.SetValue(copy, TryClone(f.GetValue(value), f.FieldType, map, depth + 1, out object v) ? v : f.GetValue(value));
				}
			result = copy;
			return true;
		}

		static bool IsSerializable(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
		}
	}
}
