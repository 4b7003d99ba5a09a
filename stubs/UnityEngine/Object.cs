// Stand-in for the Unity engine (UnityEngine): Object (name, Instantiate, Destroy, Find, "destroyed is null").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		//=============================================================
		// 破棄済みは null と等しい (Unity と同じ)
		//=============================================================
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }

		//=============================================================
		// 生成
		//=============================================================
		public static Object Instantiate(Object original)
		{
			if (original is GameObject g) return Cloner.Clone(g, null);
			if (original is Component c) return Cloner.Clone(c.gameObject, null).GetComponentAt(c.gameObject.IndexOfComponent(c));
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original is Component c ? c.gameObject : original as GameObject;
			if (src == null) return Instantiate(original);
			GameObject clone = Cloner.Clone(src, new Pose(position, rotation));
			return original is Component comp ? clone.GetComponentAt(src.IndexOfComponent(comp)) : clone;
		}

		//=============================================================
		// 破棄: フレームの終わり (または t 秒後)
		//=============================================================
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Host.QueueDestroy(obj, t);
		}
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }

		/// <summary>
		/// Does nothing here, whereas Unity keeps the object alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		//=============================================================
		// 検索 (アクティブなものだけ)
		//=============================================================
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject g in Host.SceneObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) list.Add(g);
				foreach (Component c in g.mComponents)
				{
					if (type.IsInstanceOfType(c) && !c.mDestroyed) list.Add(c);
				}
			}
			return list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}

	internal struct Pose
	{
		public Vector3 position;
		public Quaternion rotation;
		public Pose(Vector3 p, Quaternion r) { position = p; rotation = r; }
	}

	//=================================================================
	// Instantiate: 階層ごと複製し、内側への参照を複製側へ付け替える
	//=================================================================
	internal static class Cloner
	{
		public static GameObject Clone(GameObject original, Pose? pose)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Build(original, null, map);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component oc) CopyFields(oc, (Component)pair.Value, map);
			}
			Transform t = root.transform;
			if (pose.HasValue)
			{
				t.localPosition = pose.Value.position;
				t.localRotation = pose.Value.rotation;
			}
			else
			{
				t.localPosition = original.transform.position;
				t.localRotation = original.transform.rotation;
			}
			if (root.activeInHierarchy) root.Activate(true);
			return root;
		}

		static GameObject Build(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = GameObject.CreateBare(src.name, src.transform.GetType());
			g.tag = src.tag;
			g.mActiveSelf = src.mActiveSelf;
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent != null) g.transform.AttachTo(parent);
			for (int i = 1; i < src.mComponents.Count; i++)
			{
				Component oc = src.mComponents[i];
				Component cc = (Component)Activator.CreateInstance(oc.GetType(), true);
				g.Attach(cc);
				map[oc] = cc;
			}
			foreach (Transform child in src.transform.mChildren) Build(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).mEnabled = sb.mEnabled;
			if (src is Transform st)
			{
				Transform dt = (Transform)dst;
				dt.mLocalPosition = st.mLocalPosition;
				dt.mLocalRotation = st.mLocalRotation;
				dt.mLocalScale = st.mLocalScale;
			}
			// Copies every instance field of the component's own classes, including private and
			// non-serialized ones such as delegates and dictionaries. Unity's Instantiate copies
			// only serialized fields and leaves all other fields at their initial values in the
			// clone.
			for (Type t = src.GetType(); t != null && (t.Assembly != typeof(Object).Assembly || IsDataType(t)); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		// 本体の型 (Object, Component, Behaviour, MonoBehaviour, Transform) の状態は上で個別に写す
		static bool IsDataType(Type t)
		{
			return t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour)
				&& t != typeof(MonoBehaviour) && t != typeof(Transform) && t.Assembly == typeof(Object).Assembly;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v;
			if (v is Delegate d)
			{
				// 原本のメソッドに結ばれたデリゲートは複製側へ結び直す
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList())
				{
					Delegate mapped = one;
					if (one.Target is Object target && map.TryGetValue(target, out Object to)) mapped = Delegate.CreateDelegate(one.GetType(), to, one.Method);
					// 原本の物を掴んだラムダは、掴んだ物を複製側へ付け替えた写しに結ぶ
					else if (one.Target != null && one.Target.GetType().IsDefined(typeof(CompilerGeneratedAttribute), false)) mapped = Delegate.CreateDelegate(one.GetType(), CopyData(one.Target, map), one.Method);
					result = Delegate.Combine(result, mapped);
				}
				return result;
			}
			// UnityEvent は複製ごとに持つ（インスペクタで繋いだ呼び先が複製側を指すように）
			for (Type t = v?.GetType(); t != null; t = t.BaseType)
			{
				if (t.Namespace == "UnityEngine.Events" && t.Name.StartsWith("UnityEvent")) return CopyData(v, map);
			}
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			// Any other reference, such as an instance of a plain class, stays shared between the
			// original and the clone. Unity gives the clone its own copy of a serializable class
			// field.
			return v;
		}

		static object CopyData(object src, Dictionary<Object, Object> map)
		{
			object copy = RuntimeHelpers.GetUninitializedObject(src.GetType());
			for (Type t = src.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(copy, Remap(f.GetValue(src), map));
				}
			}
			return copy;
		}
	}
}
