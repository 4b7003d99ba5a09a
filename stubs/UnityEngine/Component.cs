// Stand-in for the Unity engine (UnityEngine): Component, Behaviour (enabled).

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		/// <summary>
		/// Read-only here; Unity's Component.tag can also be set.
		/// </summary>
		public string tag { get { return mGameObject.tag; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }

		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Camera camera { get { return mGameObject.camera; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public ParticleSystem particleSystem { get { return mGameObject.particleSystem; } }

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
