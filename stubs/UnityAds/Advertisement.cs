// Stand-in for Unity Ads (UnityEngine.Advertisements): never initialized, no ad is ever ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool allowPrecache;

		// 対応プラットフォームではない
		public static bool isSupported { get { return false; } }
		/// <summary>
		/// Stays false even after Initialize, which does nothing here.
		/// </summary>
		public static bool isInitialized { get { return false; } }

		public static void Initialize(string _appId, bool _testMode)
		{
		}

		public static bool isReady()
		{
			return false;
		}

		// 準備できた広告はないので再生は失敗として返す
		public static void Show(string _zoneId, ShowOptions _options)
		{
			if (_options != null && _options.resultCallback != null) {
				_options.resultCallback(ShowResult.Failed);
			}
		}
	}
}
