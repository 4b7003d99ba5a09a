// Replacement for the NCMB (NIFTY Cloud mobile backend) SDK and server: in process, in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NCMB
{
	/// 応答を後のフレームで届ける（ネットワークの応答の代わり）
	internal class NCMBDispatcher : MonoBehaviour
	{
		private static NCMBDispatcher sInstance;
		private static List<Action> sSent = new List<Action>();		// このフレームに送った要求の応答
		private static List<Action> sArrived = new List<Action>();	// 次の Update で届く応答

		internal static void Post(Action reply)
		{
			if (sInstance == null)
			{
				GameObject go = new GameObject("NCMBDispatcher");
				UnityEngine.Object.DontDestroyOnLoad(go);
				sInstance = go.AddComponent<NCMBDispatcher>();
			}
			sSent.Add(reply);
		}

		internal static void Clear()
		{
			sSent.Clear();
			sArrived.Clear();
		}

		void Update()
		{
			while (sArrived.Count > 0)
			{
				Action reply = sArrived[0];
				sArrived.RemoveAt(0);
				reply();
			}
		}

		/// フレームの終わりに、このフレームの応答を次のフレームへ回す
		void LateUpdate()
		{
			sArrived.AddRange(sSent);
			sSent.Clear();
		}
	}
}
