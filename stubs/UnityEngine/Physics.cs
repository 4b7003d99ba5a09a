// Stand-in for the Unity engine (UnityEngine): Rigidbody and the plain physics step (no collision solving).
using System;

namespace UnityEngine
{
	public enum ForceMode { Force }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 1, FreezePositionZ = 2,
		FreezeRotationY = 4
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass;

		// 力（ForceMode.Force）は1ステップの間かかる
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// Divides the torque by mass, whereas Unity divides it by the body's inertia tensor, which
		/// depends on its shape.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += torque / mass * Time.fixedDeltaTime; }

		// 1ステップ分動かす
		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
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

	public struct RaycastHit
	{
	}

	//==================== コライダー
	public class Collider : Component
	{
		public bool isTrigger;

		// 使われる当たり判定は大きさ 1 の BoxCollider だけ
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Bounds b = bounds;
			Vector3 lo = b.min, hi = b.max;
			return new Vector3(Mathf.Clamp(p.x, lo.x, hi.x), Mathf.Clamp(p.y, lo.y, hi.y), Mathf.Clamp(p.z, lo.z, hi.z));
		}
	}

	public class BoxCollider : Collider { }

	//==================== 衝突情報（ホストが報告する）
	public struct ContactPoint
	{
		public Vector3 point;
		public Collider otherCollider;

		/// <summary>
		/// The normal argument is dropped and otherCollider stays null, while contact points
		/// reported by Unity carry both.
		/// </summary>
		public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; otherCollider = null; }
	}

	public class Collision
	{
		GameObject mObject;
		ContactPoint[] mContacts;

		// other: ぶつかった相手
		public Collision(GameObject other, Vector3 relativeVelocity, params ContactPoint[] contacts)
		{
			mObject = other;
			mContacts = contacts ?? new ContactPoint[0];
		}

		public GameObject gameObject { get { return mObject; } }
		public Transform transform { get { return mObject.transform; } }
		public ContactPoint[] contacts { get { return mContacts; } }
	}
}
