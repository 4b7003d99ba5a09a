// Stand-in for the Unity engine (UnityEngine): Input, whose keys, mouse button and two touches the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { D, Escape }

	public static class Input
	{
		static HashSet<KeyCode> sPendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();
		static bool sPendingMouse, sMouse;
		static Vector3 sPendingPos;
		static bool sPendingSecond, sSecond;
		static Vector3 sPendingSecondPos, sSecondPos;

		public static Vector3 mousePosition;

		//=============================================================
		// ホストが設定する
		//=============================================================
		// 次のフレームだけ押されている
		public static void SetKeyDown(KeyCode key) { sPendingKeys.Add(key); }

		// ボタン 0 (1 本の指)。次のフレームから
		public static void SetMouse(bool down, Vector3 position)
		{
			sPendingMouse = down;
			sPendingPos = position;
		}

		// 二本目の指（一本目はボタン 0）
		public static void SetSecondTouch(bool down, Vector3 position)
		{
			sPendingSecond = down;
			sPendingSecondPos = position;
		}

		internal static void BeginFrame()
		{
			sKeysDown = sPendingKeys;
			sPendingKeys = new HashSet<KeyCode>();
			sMouse = sPendingMouse;
			mousePosition = sPendingPos;
			sSecond = sPendingSecond;
			sSecondPos = sPendingSecondPos;
		}

		internal static void Reset()
		{
			sPendingKeys.Clear();
			sKeysDown.Clear();
			sPendingMouse = sMouse = false;
			sPendingPos = mousePosition = Vector3.zero;
			sPendingSecond = sSecond = false;
			sPendingSecondPos = sSecondPos = Vector3.zero;
		}

		//=============================================================
		// スクリプトが読む
		//=============================================================
		public static bool GetKey(KeyCode key) { return sKeysDown.Contains(key); }
		/// <summary>
		/// GetKey above gives the same answer as this method: true only in the frame after
		/// SetKeyDown, whereas Unity's GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return sKeysDown.Contains(key); }

		public static bool GetMouseButton(int button) { return button == 0 && sMouse; }

		// 触れている指（0: ボタン 0 の指、1: 二本目の指）
		public static int touchCount { get { return (sMouse ? 1 : 0) + (sSecond ? 1 : 0); } }
		public static Touch GetTouch(int index)
		{
			// Unity と同じく、触れていない指は読めない
			if (index < 0 || index >= touchCount) throw new System.ArgumentException("Index out of bounds.");
			return new Touch { position = index == 0 ? mousePosition : sSecondPos };
		}
	}

	/// <summary>
	/// Carries only a position; Unity's Touch also has a phase, a fingerId and more.
	/// </summary>
	public struct Touch
	{
		public Vector2 position;
	}
}
