// Stand-in for the Unity engine (UnityEngine): Host, the frame loop that plays Unity's part (not a Unity class).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class InvokeEntry
		{
			public MonoBehaviour mb;
			public string name;
			public float time;
		}

		class DestroyEntry
		{
			public Object obj;
			public float time;
		}

		public static int FrameRate = 30;
		public static bool QuitRequested;	// Application.Quit が呼ばれた

		static List<GameObject> sObjects = new List<GameObject>();
		static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		static List<InvokeEntry> sInvokes = new List<InvokeEntry>();
		static List<DestroyEntry> sDestroys = new List<DestroyEntry>();
		static Dictionary<(Type, string), MethodInfo[]> sMethods = new Dictionary<(Type, string), MethodInfo[]>();
		static float sFixedTime;

		internal static void AddObject(GameObject g) { sObjects.Add(g); }
		internal static void AddBehaviour(MonoBehaviour mb) { sBehaviours.Add(mb); }
		internal static List<GameObject> SceneObjects() { return sObjects; }

		//=============================================================
		// 1 フレーム
		//=============================================================
		public static void Frame()
		{
			Time.Advance(1f / FrameRate);
			Input.BeginFrame();

			MonoBehaviour[] all = sBehaviours.ToArray();
			foreach (MonoBehaviour mb in all)
			{
				if (mb.mRunning && !mb.mStarted && !mb.mDestroyed)
				{
					mb.mStarted = true;
					Call(mb, "Start");
				}
			}

			sFixedTime += Time.deltaTime;
			// The 1e-5 slack keeps float rounding from losing a step, and a fixed step of zero or
			// less skips the loop; for example, three frames of 1/30 s run five FixedUpdates of
			// 0.02 s in all (one, then two, then two).
			while (sFixedTime >= Time.fixedDeltaTime - 1e-5f && Time.fixedDeltaTime > 0f)
			{
				sFixedTime -= Time.fixedDeltaTime;
				Time.sInFixedStep = true;
				Broadcast("FixedUpdate", true);
				try { PhysicsStep.Step(Time.fixedDeltaTime); }
				catch (Exception e) { Debug.LogException(e); }
				Time.sInFixedStep = false;
			}

			Broadcast("Update", true);
			Coroutine.Run(Coroutine.Phase.Update);
			RunInvokes();
			Broadcast("LateUpdate", true);
			Coroutine.Run(Coroutine.Phase.EndOfFrame);
			RunDestroys();
			sBehaviours.RemoveAll(mb => mb.mDestroyed);
		}

		// seconds 秒ぶん (seconds × FrameRate 回) のフレームを回す (timeScale によらない)
		public static void Run(float seconds)
		{
			// The 1e-3 slack stops Run(1) at 30 frames per second from becoming 31 frames through
			// rounding; a part frame rounds up, so Run(0.01) runs one frame, and zero or less runs
			// none.
			int frames = (int)Math.Ceiling(seconds * FrameRate - 1e-3);
			for (int i = 0; i < frames; i++) Frame();
		}

		// すべての物と静的な状態を捨てる (テスト用)。PlayerPrefs は次の利用時にファイルから読み直す
		public static void Reset()
		{
			foreach (GameObject g in sObjects)
			{
				foreach (Component c in g.mComponents) c.mDestroyed = true;
				g.mDestroyed = true;
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sInvokes.Clear();
			sDestroys.Clear();
			sFixedTime = 0f;
			QuitRequested = false;
			Coroutine.Reset();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Forget();
			Resources.Clear();
		}

		// OnApplicationPause(bool) をすべてに送る
		public static void ApplicationPause(bool paused) { Broadcast("OnApplicationPause", false, paused); }

		internal static void ApplicationQuit() { Broadcast("OnApplicationQuit", false); }

		static void Broadcast(string message, bool startedOnly, params object[] args)
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (!mb.mRunning || mb.mDestroyed || (startedOnly && !mb.mStarted)) continue;
				Call(mb, message, args);
			}
		}

		//=============================================================
		// メッセージ (private も探す, 引数 0 か 1)
		//=============================================================
		// [0] 引数なし, [1] 引数 1 つ
		static MethodInfo[] Methods(Type type, string name)
		{
			if (sMethods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			found = new MethodInfo[2];
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n < 2 && found[n] == null) found[n] = m;
				}
			}
			sMethods[(type, name)] = found;
			return found;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			MethodInfo[] ms = Methods(type, name);
			// With an argument, a one-parameter method is preferred; without one, a parameterless
			// method is; either falls back to the other.
			return withArg ? (ms[1] ?? ms[0]) : (ms[0] ?? ms[1]);
		}

		internal static bool Call(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length > 0);
			if (m == null) return false;
			Invoke(mb, m, args.Length > 0 ? args[0] : null);
			return true;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				// A message sent without its argument gets the parameter type's default value, so
				// a bool parameter receives false.
				args = new object[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				object r = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}

		// SendMessage: その物のすべての MonoBehaviour へ (無効なものにも)
		internal static bool SendTo(GameObject g, string name, object arg)
		{
			bool received = false;
			foreach (Component c in g.mComponents.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.mDestroyed)
				{
					received |= Call(mb, name, arg == null ? new object[0] : new object[] { arg });
				}
			}
			return received;
		}

		//=============================================================
		// Invoke
		//=============================================================
		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			sInvokes.Add(new InvokeEntry { mb = mb, name = name, time = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			sInvokes.RemoveAll(e => ReferenceEquals(e.mb, mb) && (name == null || e.name == name));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in sInvokes.ToArray())
			{
				if (!sInvokes.Contains(e) || e.time > Time.time + 1e-4f) continue;
				sInvokes.Remove(e);
				if (e.mb.mDestroyed) continue;
				MethodInfo m = Methods(e.mb.GetType(), e.name)[0];
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
				else Invoke(e.mb, m, null);
			}
		}

		//=============================================================
		// 破棄
		//=============================================================
		internal static void QueueDestroy(Object obj, float t)
		{
			sDestroys.Add(new DestroyEntry { obj = obj, time = Time.time + t });
		}

		static void RunDestroys()
		{
			foreach (DestroyEntry e in sDestroys.ToArray())
			{
				if (e.time > Time.time + 1e-4f) continue;
				sDestroys.Remove(e);
				DestroyNow(e.obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) return;
			if (obj is GameObject g)
			{
				DestroyTree(g);
				g.transform.AttachTo(null);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed.");
			}
			else if (obj is Component c)
			{
				Kill(c);
				c.gameObject.mComponents.Remove(c);
			}
			else obj.mDestroyed = true;
		}

		static void DestroyTree(GameObject g)
		{
			foreach (Component c in g.mComponents.ToArray()) Kill(c);
			foreach (Transform child in g.transform.mChildren.ToArray()) DestroyTree(child.gameObject);
			g.mDestroyed = true;
			sObjects.Remove(g);
		}

		static void Kill(Component c)
		{
			if (c.mDestroyed) return;
			if (c is MonoBehaviour mb)
			{
				mb.Sleep(true);
				if (mb.mAwoken) Call(mb, "OnDestroy");
				CancelInvoke(mb, null);
			}
			c.mDestroyed = true;
		}
	}
}
