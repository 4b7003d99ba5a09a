// Stand-in for the Unity engine (UnityEngine): Input, whose keys, mouse button and single touch the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, D, Escape }

	public static class Input
	{
		static HashSet<KeyCode> sPendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> sKeysUp = new HashSet<KeyCode>();
		static bool sPendingMouse, sMouse, sMouseDown, sMouseUp;
		static Vector3 sPendingPos;

		public static Vector3 mousePosition;

		//=============================================================
		// ホストが設定する
		//=============================================================
		// 次のフレームだけ押されている
		public static void SetKeyDown(KeyCode key) { sPendingKeys.Add(key); }

		// ボタン 0 (1 本の指)。押した/離したは次のフレームで前のフレームと比べて決まる
		public static void SetMouse(bool down, Vector3 position)
		{
			sPendingMouse = down;
			sPendingPos = position;
		}

		internal static void BeginFrame()
		{
			sKeysUp = sKeysDown;
			sKeysDown = sPendingKeys;
			sPendingKeys = new HashSet<KeyCode>();
			sMouseDown = sPendingMouse && !sMouse;
			sMouseUp = !sPendingMouse && sMouse;
			sMouse = sPendingMouse;
			mousePosition = sPendingPos;
		}

		internal static void Reset()
		{
			sPendingKeys.Clear();
			sKeysDown.Clear();
			sKeysUp.Clear();
			sPendingMouse = sMouse = sMouseDown = sMouseUp = false;
			sPendingPos = mousePosition = Vector3.zero;
		}

		//=============================================================
		// スクリプトが読む
		//=============================================================
		public static bool GetKey(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sKeysUp.Contains(key); }

		public static bool GetMouseButton(int button) { return button == 0 && sMouse; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && sMouseUp; }
	}
}
