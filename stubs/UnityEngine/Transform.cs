// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Vector3 mLocalPosition = Vector3.zero;
		internal Quaternion mLocalRotation = Quaternion.identity;
		internal Vector3 mLocalScale = Vector3.one;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		//=============================================================
		// ローカル
		//=============================================================
		public Vector3 localPosition { get { return mLocalPosition; } set { mLocalPosition = value; } }
		public Quaternion localRotation { get { return mLocalRotation; } set { mLocalRotation = value; } }
		public Vector3 localScale { get { return mLocalScale; } set { mLocalScale = value; } }
		public Vector3 localEulerAngles
		{
			get { return mLocalRotation.eulerAngles; }
			set { mLocalRotation = Quaternion.Euler(value); }
		}

		//=============================================================
		// ワールド (親をたどって計算)
		//=============================================================
		public Vector3 position
		{
			get { return mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition); }
			set { mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation; }
			set { mLocalRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}
		public Vector3 lossyScale
		{
			get { return mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
			return mParent == null ? q : mParent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = mParent == null ? p : mParent.InverseTransformPoint(p);
			q = Quaternion.Inverse(mLocalRotation) * (q - mLocalPosition);
			return new Vector3(Div(q.x, mLocalScale.x), Div(q.y, mLocalScale.y), Div(q.z, mLocalScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		//=============================================================
		// 動かす
		//=============================================================
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(v) : v;
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (relativeTo == Space.Self) mLocalRotation = mLocalRotation * q;
			else rotation = q * rotation;
		}

		//=============================================================
		// 階層
		//=============================================================
		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			// Nothing here stops a transform from becoming its own parent or the child of one of
			// its descendants, unlike Unity, which refuses such a parent and logs an error.
			if (p == mParent) return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			AttachTo(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = mParent == null ? Vector3.one : mParent.lossyScale;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != gameObject.activeInHierarchy) gameObject.Activate(!was);
		}

		// 親子のつなぎ替えだけ (姿勢はローカルのまま)
		internal void AttachTo(Transform p)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
		}

		internal void ReplaceFor(Transform old)
		{
			mLocalPosition = old.mLocalPosition;
			mLocalRotation = old.mLocalRotation;
			mLocalScale = old.mLocalScale;
			mParent = old.mParent;
			if (mParent != null) mParent.mChildren[mParent.mChildren.IndexOf(old)] = this;
			mChildren = old.mChildren;
			foreach (Transform c in mChildren) c.mParent = this;
			old.mDestroyed = true;
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.mChildren)
				{
					if (c.name == part) { found = c; break; }
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}
}
