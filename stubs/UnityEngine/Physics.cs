// Stand-in for Unity's physics: Rigidbody integration, colliders that detect nothing, joints, raycasts that hit nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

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

		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray) { return false; }
		public static bool Raycast(Ray ray, float distance) { return false; }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = new RaycastHit(); return false; }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }

		internal static void Reset() { gravity = new Vector3(0f, -9.81f, 0f); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Vector2 textureCoord { get; set; }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; set; }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
	}

	public class Rigidbody : Component
	{
		float m_Mass = 1f;
		Vector3 m_Velocity, m_AngularVelocity, m_Force, m_Torque, m_VelocityChange, m_AngularChange;
		Vector3? m_CenterOfMass, m_InertiaTensor;
		bool m_Sleeping;

		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool freezeRotation { get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; } set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; } }
		public RigidbodyConstraints constraints;
		public bool detectCollisions = true;
		public float maxAngularVelocity = 7f;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public int solverIterationCount = 6;
		public float sleepVelocity = 0.14f;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(value, 1E-07f); } }
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; m_Sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; m_Sleeping = false; } }
		public Vector3 centerOfMass { get { return m_CenterOfMass ?? ColliderBounds().center; } set { m_CenterOfMass = value; } }
		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public Vector3 inertiaTensor
		{
			get
			{
				if (m_InertiaTensor.HasValue) return m_InertiaTensor.Value;
				Vector3 s = ColliderBounds().size;
				if (s == Vector3.zero) return Vector3.one * m_Mass;
				return new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (m_Mass / 12f);
			}
			set { m_InertiaTensor = value; }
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
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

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

		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }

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

		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = worldCenterOfMass - explosionPosition;
			if (d.magnitude <= explosionRadius) AddForce(d.normalized * explosionForce * (1f - d.magnitude / explosionRadius), ForceMode.Impulse);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint) { return m_Velocity + Vector3.Cross(m_AngularVelocity, worldPoint - worldCenterOfMass); }
		public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { m_Sleeping = true; m_Velocity = m_AngularVelocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		public bool IsSleeping() { return m_Sleeping; }
		public void SetDensity(float density) { Vector3 s = ColliderBounds().size; mass = density * s.x * s.y * s.z; }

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
			m_Velocity *= Mathf.Clamp01(1f - drag * dt);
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

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial;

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

		public Bounds bounds { get { Bounds l = LocalBounds(); Bounds b = new Bounds(transform.TransformPoint(l.center), Vector3.zero); b.Encapsulate(transform.TransformPoint(l.min)); b.Encapsulate(transform.TransformPoint(l.max)); return b; } }

		internal virtual Bounds LocalBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
		public Vector3 ClosestPointOnBounds(Vector3 position) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, position)); }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = new RaycastHit(); return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBounds() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalBounds() { return new Bounds(center, Vector3.one * radius * 2f); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Bounds LocalBounds()
		{
			Vector3 s = Vector3.one * radius * 2f;
			s[direction] = Mathf.Max(height, radius * 2f);
			return new Bounds(center, s);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;
		public bool smoothSphereCollisions;
		internal override Bounds LocalBounds() { return sharedMesh != null ? sharedMesh.bounds : base.LocalBounds(); }
	}

	public class TerrainCollider : Collider
	{
		public TerrainData terrainData;
	}

	[Serializable]
	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	[Serializable]
	public struct WheelFrictionCurve
	{
		public float extremumSlip { get; set; }
		public float extremumValue { get; set; }
		public float asymptoteSlip { get; set; }
		public float asymptoteValue { get; set; }
		public float stiffness { get; set; }
	}

	public struct WheelHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public Vector3 forwardDir { get; set; }
		public Vector3 sidewaysDir { get; set; }
		public float force { get; set; }
		public float forwardSlip { get; set; }
		public float sidewaysSlip { get; set; }
	}

	public class WheelCollider : Collider
	{
		WheelHit? m_GroundHit;

		public Vector3 center;
		public float radius = 0.5f;
		public float suspensionDistance = 0.3f;
		public JointSpring suspensionSpring = new JointSpring { spring = 5500f, damper = 1000f };
		public float mass = 1f;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
		public WheelFrictionCurve forwardFriction;
		public WheelFrictionCurve sidewaysFriction;

		public bool isGrounded { get { return m_GroundHit.HasValue; } }
		public float rpm { get; internal set; }

		public void SetGroundHit(WheelHit hit) { m_GroundHit = hit; }
		public void ClearGroundHit() { m_GroundHit = null; }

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
		public Vector3 axis = Vector3.right;
		public bool autoConfigureConnectedAnchor = true;
		public float breakForce = Mathf.Infinity;
		public float breakTorque = Mathf.Infinity;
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
