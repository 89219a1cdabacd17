// Stand-in for Unity's physics: Rigidbody integration, colliders that detect nothing, joints, raycasts that hit nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int IgnoreRaycastLayer = 4;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// <summary>
		/// Every Raycast overload in this stub returns false with an empty hit, unlike Unity, which
		/// tests the ray against the colliders in the scene.
		/// </summary>
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }

		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
	}

	public class Rigidbody : Component
	{
		float m_Mass = 1f;
		Vector3 m_Velocity, m_AngularVelocity, m_Force, m_Torque, m_VelocityChange, m_AngularChange;
		Vector3? m_CenterOfMass;
		bool m_Sleeping;

		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float maxAngularVelocity = 7f;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 1E-07f); } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; m_Sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; m_Sleeping = false; } }
		public Vector3 centerOfMass { get { return m_CenterOfMass ?? ColliderBounds().center; } set { m_CenterOfMass = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public Vector3 inertiaTensor
		{
			get
			{
				Vector3 s = ColliderBounds().size;
				if (s == Vector3.zero) return Vector3.one * m_Mass;
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (m_Mass / 12f);
			}
		}

		// The colliders of the body and its children, as a box in the body's space.
		Bounds ColliderBounds()
		{
			bool any = false;
			Bounds b = new Bounds();
			foreach (Collider c in GetComponentsInChildren<Collider>())
			{
				if (c.attachedRigidbody != this) continue;
				Bounds local = c.LocalBounds();
				Vector3 min = transform.InverseTransformPoint(c.transform.TransformPoint(local.min));
				Vector3 max = transform.InverseTransformPoint(c.transform.TransformPoint(local.max));
				if (!any) { b = new Bounds(min, Vector3.zero); any = true; }
				else b.Encapsulate(min);
				b.Encapsulate(max);
			}
			return b;
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			m_Sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: m_Force += force / m_Mass; break;
				case ForceMode.Acceleration: m_Force += force; break;
				case ForceMode.Impulse: m_VelocityChange += force / m_Mass; break;
				default: m_VelocityChange += force; break;
			}
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			m_Sleeping = false;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
			{
				Quaternion frame = rotation * inertiaTensorRotation;
				Vector3 local = Quaternion.Inverse(frame) * torque, it = inertiaTensor;
				torque = frame * new Vector3(it.x > 0f ? local.x / it.x : 0f, it.y > 0f ? local.y / it.y : 0f, it.z > 0f ? local.z / it.z : 0f);
			}
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) m_Torque += torque;
			else m_AngularChange += torque;
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint) { return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass); }
		/// <summary>
		/// The rotation is written to the transform at once here, whereas Unity applies
		/// MoveRotation to the body during the next physics step.
		/// </summary>
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { m_Sleeping = true; m_Velocity = m_AngularVelocity = Vector3.zero; }

		// One fixed step of plain Euler integration.
		internal void Integrate(float dt)
		{
			foreach (SpringJoint j in GetComponents<SpringJoint>()) j.Apply();
			if (isKinematic || m_Sleeping)
			{
				m_Force = m_Torque = m_VelocityChange = m_AngularChange = Vector3.zero;
				return;
			}
			m_Velocity += m_Force * dt + m_VelocityChange + (useGravity ? Physics.gravity * dt : Vector3.zero);
			m_AngularVelocity += m_Torque * dt + m_AngularChange;
			m_Force = m_Torque = m_VelocityChange = m_AngularChange = Vector3.zero;
			m_AngularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			m_AngularVelocity = Vector3.ClampMagnitude(m_AngularVelocity, maxAngularVelocity);
			RigidbodyConstraints c = constraints;
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) m_Velocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) m_Velocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) m_Velocity.z = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) m_AngularVelocity.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) m_AngularVelocity.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) m_AngularVelocity.z = 0f;
			Vector3 com = worldCenterOfMass;
			Quaternion turn = Quaternion.AngleAxis(m_AngularVelocity.magnitude * dt * Mathf.Rad2Deg, m_AngularVelocity);
			transform.position = com + m_Velocity * dt + turn * (transform.position - com);
			transform.rotation = turn * transform.rotation;
		}
	}

	/// <summary>
	/// Colliders in this stub only supply bounds for a body's centre of mass and inertia; they
	/// never collide or send trigger or collision messages, unlike Unity's.
	/// </summary>
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;

		internal override bool isEnabled { get { return m_Enabled; } }
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent) { Rigidbody rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; }
				return null;
			}
		}

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class TerrainCollider : Collider
	{
	}

	public struct WheelHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
	}

	public class WheelCollider : Collider
	{
		WheelHit? m_GroundHit;

		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;

		public void SetGroundHit(WheelHit hit) { m_GroundHit = hit; }
		public void ClearGroundHit() { m_GroundHit = null; }

		/// <summary>
		/// The hit reported here is only the one last stored through SetGroundHit, a method Unity's
		/// WheelCollider does not have; Unity fills the hit from the wheel's real ground contact.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			hit = m_GroundHit ?? new WheelHit();
			return m_GroundHit.HasValue;
		}

		internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * radius * 2f); }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
		[NonSerialized] internal bool configured;
		[NonSerialized] internal Rigidbody configuredBody;
	}

	public class SpringJoint : Joint
	{
		public float spring = 10f;
		public float damper = 0.2f;
		public float minDistance;
		public float maxDistance;

		// Pulls the body and the connected one (or the anchor in the world) back within [minDistance, maxDistance].
		internal void Apply()
		{
			Rigidbody body = GetComponent<Rigidbody>();
			Vector3 a = transform.TransformPoint(anchor);
			if (autoConfigureConnectedAnchor && (!configured || !ReferenceEquals(configuredBody, connectedBody)))
			{
				connectedAnchor = connectedBody != null ? connectedBody.transform.InverseTransformPoint(a) : a;
				configured = true;
				configuredBody = connectedBody;
			}
			Vector3 b = connectedBody != null ? connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			Vector3 d = b - a;
			float len = d.magnitude;
			float stretch = len > maxDistance ? len - maxDistance : (len < minDistance ? len - minDistance : 0f);
			if (len < 1E-06f || (stretch == 0f && damper == 0f)) return;
			Vector3 dir = d / len;
			Vector3 rel = (connectedBody != null ? connectedBody.GetPointVelocity(b) : Vector3.zero) - body.GetPointVelocity(a);
			Vector3 f = dir * (spring * stretch + (stretch != 0f ? damper * Vector3.Dot(rel, dir) : 0f));
			body.AddForceAtPosition(f, a);
			if (connectedBody != null) connectedBody.AddForceAtPosition(-f, b);
		}
	}
}
