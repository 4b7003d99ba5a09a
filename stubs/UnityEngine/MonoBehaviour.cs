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

		//=============================================================
		// コルーチン
		//=============================================================
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, false);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutine.Start(this, (IEnumerator)m.Invoke(this, null));
		}

		public void StopAllCoroutines() { Coroutine.Stop(this); }

		//=============================================================
		// Invoke
		//=============================================================
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
	}
}
