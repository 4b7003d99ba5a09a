// Stand-in for the Unity engine (UnityEngine): Component, Behaviour (enabled).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return mGameObject.GetComponents(type); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return mGameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent(Type type) { return mGameObject.GetComponentInParent(type); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }

		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Camera camera { get { return mGameObject.camera; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Collider collider { get { return mGameObject.collider; } }
		public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			mGameObject.BroadcastMessage(methodName, value, options);
		}
		public bool CompareTag(string tag) { return mGameObject.CompareTag(tag); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (this is MonoBehaviour mb)
				{
					if (value) mb.Wake();
					else mb.Sleep(false);
				}
			}
		}
		public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
	}
}
