// Stand-in for the Unity engine (UnityEngine): coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame { }

	public sealed class Coroutine
	{
		internal enum Phase { Update, EndOfFrame }

		static List<Coroutine> sAll = new List<Coroutine>();

		internal MonoBehaviour mOwner;
		internal bool mDone;
		Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		Phase mPhase;
		int mWaitFrame;
		float mWaitTime;
		Coroutine mWaitFor;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { mOwner = owner };
			co.mStack.Push(routine);
			sAll.Add(co);
			co.Step();
			return co;
		}

		internal static void Stop(MonoBehaviour owner)
		{
			foreach (Coroutine co in sAll)
			{
				if (ReferenceEquals(co.mOwner, owner)) co.mDone = true;
			}
		}

		internal static void Reset() { sAll.Clear(); }

		// その時点で待ちの明けたものを進める
		internal static void Run(Phase phase)
		{
			foreach (Coroutine co in sAll.ToArray())
			{
				if (co.mDone) continue;
				if (co.mOwner.mDestroyed) { co.mDone = true; continue; }
				if (co.mPhase != phase) continue;
				if (phase == Phase.Update)
				{
					if (co.mWaitFor != null && !co.mWaitFor.mDone) continue;
					if (Time.frameCount < co.mWaitFrame || Time.time < co.mWaitTime - 1e-4f) continue;
				}
				co.Step();
			}
			sAll.RemoveAll(c => c.mDone);
		}

		void Step()
		{
			while (!mDone)
			{
				IEnumerator top = mStack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					mDone = true;
					return;
				}
				if (mDone) return;
				if (!more)
				{
					mStack.Pop();
					if (mStack.Count == 0) mDone = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { mStack.Push(nested); continue; }
				mPhase = Phase.Update;
				mWaitFor = y as Coroutine;
				mWaitFrame = Time.frameCount + 1;
				mWaitTime = 0f;
				// Only WaitForSeconds, WaitForEndOfFrame, Coroutine and nested enumerators are
				// told apart; any other yielded object resumes on the next frame, unlike Unity,
				// where an AsyncOperation or WaitForFixedUpdate waits for its own event.
				if (y is WaitForSeconds w) mWaitTime = Time.time + w.mSeconds;
				else if (y is WaitForEndOfFrame) mPhase = Phase.EndOfFrame;
				return;
			}
		}
	}
}
