// Stand-in for the Unity engine (UnityEngine): Resources, answering what the host registered.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> sAssets = new Dictionary<string, Object>();

		// Resources.Load(name) が返すものを登録する。GameObject は原型 (プレハブ) になり、シーンの外に置かれる:
		// メッセージを受けず Find にも掛からない。コンポーネントを足す前に登録すれば Awake も走らない。
		public static void Register(string name, Object obj)
		{
			if (obj is GameObject g)
			{
				bool was = g.activeInHierarchy;
				g.mIsAsset = true;
				if (was) g.Activate(false);
			}
			sAssets[name] = obj;
		}

		public static Object Load(string path)
		{
			return sAssets.TryGetValue(path, out Object obj) && obj ? obj : null;
		}

		public static void UnloadUnusedAssets() { }

		internal static void Clear() { sAssets.Clear(); }
	}
}
