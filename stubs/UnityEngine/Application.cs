// Stand-in for the Unity engine (UnityEngine): Application (an Android phone in Japanese, on line).
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum SystemLanguage { English, Japanese, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Always Android, unlike Unity, which reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "rulerflick-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

		/// <summary>
		/// Only logs the name; Unity's LoadLevel loads that scene.
		/// </summary>
		public static void LoadLevel(string name) { Debug.Log("LoadLevel: " + name); }

		// 終了: OnApplicationQuit を送り PlayerPrefs を書き、Host.QuitRequested を立てる
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.ApplicationQuit();
			PlayerPrefs.Save();
			Host.QuitRequested = true;
		}
	}
}
