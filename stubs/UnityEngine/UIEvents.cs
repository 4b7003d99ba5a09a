// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.EventSystems): UnityEvent, UnityAction, UIBehaviour.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// This parameterless event has no Invoke, unlike Unity's UnityEvent, so listeners added here
	/// are stored but never called.
	/// </summary>
	public class UnityEvent
	{
		List<UnityAction> mCalls = new List<UnityAction>();
		public void AddListener(UnityAction call) { mCalls.Add(call); }
		public void RemoveAllListeners() { mCalls.Clear(); }
	}

	public class UnityEvent<T0>
	{
		List<UnityAction<T0>> mCalls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { mCalls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in mCalls.ToArray()) c(arg0); }
	}

	public class UnityEvent<T0, T1>
	{
		List<UnityAction<T0, T1>> mCalls = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { mCalls.Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in mCalls.ToArray()) c(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void Start() { }
	}
}
