// Stand-in for the Unity engine (UnityEngine): GameObject (components, active state, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mIsAsset;		// Resources.Register された原型: シーンの外
		string mTag = "Untagged";

		public string tag { get { return mTag; } set { mTag = value; } }

		public GameObject(string name) : this(name, typeof(Transform)) { }
		GameObject(string name, Type transformType)
		{
			this.name = name;
			Attach((Component)Activator.CreateInstance(transformType, true));
			Host.AddObject(this);
		}
		internal static GameObject CreateBare(string name, Type transformType) { return new GameObject(name, transformType); }

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }

		//=============================================================
		// アクティブ
		//=============================================================
		public bool activeSelf { get { return mActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!mActiveSelf || mIsAsset) return false;
				Transform p = transform.mParent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) return;
			bool was = activeInHierarchy;
			mActiveSelf = value;
			if (was != activeInHierarchy) Activate(!was);
		}

		// 階層の下へ OnEnable/Awake (on) または OnDisable (off) を送る
		internal void Activate(bool on)
		{
			if (mDestroyed) return;
			foreach (Component c in mComponents.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					if (on) mb.Wake();
					else mb.Sleep(true);
				}
			}
			foreach (Transform child in transform.mChildren.ToArray())
			{
				if (child.gameObject.mActiveSelf) child.gameObject.Activate(on);
			}
		}

		//=============================================================
		// コンポーネント
		//=============================================================
		internal void Attach(Component c)
		{
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour mb) Host.AddBehaviour(mb);
		}
		internal int IndexOfComponent(Component c) { return mComponents.IndexOf(c); }
		internal Component GetComponentAt(int i) { return mComponents[i]; }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is Transform nt)
			{
				// RectTransform などは Transform と入れ替わる
				if (transform.GetType() == type) return transform;
				nt.ReplaceFor(transform);
				mComponents[0] = nt;
				nt.mGameObject = this;
				return nt;
			}
			Attach(c);
			if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents)
			{
				if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component[] GetComponents(Type type)
		{
			return mComponents.FindAll(c => !c.mDestroyed && type.IsInstanceOfType(c)).ToArray();
		}
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list);
			return list.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(GetComponents(type));
			foreach (Transform child in transform.mChildren) child.gameObject.Collect(type, includeInactive, list);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public Component GetComponentInChildren(Type type)
		{
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.mParent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		//=============================================================
		// Unity 4 の近道
		//=============================================================
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		//=============================================================
		// メッセージ
		//=============================================================
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = activeInHierarchy && Host.SendTo(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		/// <summary>
		/// Compares strings only; Unity reports an error for a tag that is not defined in the
		/// project.
		/// </summary>
		public bool CompareTag(string tag) { return mTag == tag; }

		//=============================================================
		// 検索 (アクティブなものだけ, "a/b" の道筋も)
		//=============================================================
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject g in Host.SceneObjects())
			{
				if (g.name != parts[0] || !g.activeInHierarchy) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.Find(parts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}
}
