// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (life cycle, coroutines, Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;		// Awake 済み
		internal bool mRunning;		// OnEnable 済みで OnDisable 前
		internal bool mStarted;		// Start 済み

		// アクティブな物の上で有効になった: 初回は Awake, それから OnEnable
		internal void Wake()
		{
			if (mDestroyed || !mGameObject.activeInHierarchy) return;
			if (!mAwoken)
			{
				mAwoken = true;
				Host.Call(this, "Awake");
				if (mDestroyed || !mGameObject.activeInHierarchy) return;
			}
			if (mEnabled && !mRunning)
			{
				mRunning = true;
				Host.Call(this, "OnEnable");
			}
		}

		// 無効になった: OnDisable (物ごと非アクティブならコルーチンも止まる)
		internal void Sleep(bool deactivated)
		{
			if (mRunning)
			{
				mRunning = false;
				Host.Call(this, "OnDisable");
			}
			if (deactivated) StopAllCoroutines();
		}

		public static void print(object message) { Debug.Log(message); }

		//=============================================================
		// コルーチン
		//=============================================================
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value != null);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null);
			return Coroutine.Start(this, routine, methodName);
		}

		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.mName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, c => c.mRoutine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, c => c == routine); }
		public void StopAllCoroutines() { Coroutine.Stop(this, c => true); }

		//=============================================================
		// Invoke
		//=============================================================
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Host.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
	}
}
