// Stand-in for the Unity engine (UnityEngine): Rigidbody and the plain physics step (no collision solving).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;
		public float maxAngularVelocity = 7f;
		public bool detectCollisions = true;
		bool mSleeping;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set { constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation; }
		}

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		// 力の種類ごとの速度の変化
		static Vector3 Change(Vector3 f, ForceMode mode, float m)
		{
			switch (mode)
			{
				case ForceMode.Force: return f / m * Time.fixedDeltaTime;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				case ForceMode.Impulse: return f / m;
				default: return f;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode, mass); mSleeping = false; }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode, mass); mSleeping = false; }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.rotation * torque, mode); }

		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void Sleep() { mSleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { mSleeping = false; }
		public bool IsSleeping() { return mSleeping; }

		// 1ステップ分動かす
		internal void Step(float dt)
		{
			if (isKinematic || mSleeping) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
			angularVelocity = Vector3.ClampMagnitude(angularVelocity, maxAngularVelocity);
			transform.position += velocity * dt;
			float w = angularVelocity.magnitude;
			if (w > 0f) transform.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
		}
	}

	// ホストのフレームループから毎フレーム呼ばれる
	internal static class PhysicsStep
	{
		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
			{
				if (body.gameObject.activeInHierarchy) body.Step(dt);
			}
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		// 衝突判定の世界は無い：何にも当たらない
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	//==================== コライダー
	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public float bounciness;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial;

		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}

		protected Bounds Box(Vector3 center, Vector3 size)
		{
			return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return Box(center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public override Bounds bounds { get { return Box(center, Vector3.one * radius * 2f); } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		public override Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.one * radius * 2f;
				s[direction] = Mathf.Max(height, radius * 2f);
				return Box(center, s);
			}
		}
	}

	public class MeshCollider : Collider
	{
		public bool convex;
		public override Bounds bounds { get { return Box(Vector3.zero, Vector3.one); } }
	}

	//==================== 衝突情報（ホストが報告する）
	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;

		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; thisCollider = null; otherCollider = null; }
	}

	public class Collision
	{
		GameObject mObject;
		Vector3 mRelativeVelocity;
		ContactPoint[] mContacts;

		// other: ぶつかった相手
		public Collision(GameObject other, Vector3 relativeVelocity, params ContactPoint[] contacts)
		{
			mObject = other;
			mRelativeVelocity = relativeVelocity;
			mContacts = contacts ?? new ContactPoint[0];
		}

		public GameObject gameObject { get { return mObject; } }
		public Transform transform { get { return mObject.transform; } }
		public Collider collider { get { return mObject.GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return mObject.GetComponent<Rigidbody>(); } }
		public Vector3 relativeVelocity { get { return mRelativeVelocity; } }
		public ContactPoint[] contacts { get { return mContacts; } }
	}
}
