// Stand-in for the AppLovin SDK: no rewarded video is ever loaded or shown.
public class AppLovin
{
	public static void InitializeSdk()
	{
	}

	public static void SetUnityAdListener(string _gameObjectName)
	{
	}

	// 広告の配信はない：読み込みは成功しない
	public static void LoadRewardedInterstitial()
	{
	}

	/// <summary>
	/// Always false here; the real SDK reports whether a rewarded ad has loaded.
	/// </summary>
	public static bool IsIncentInterstitialReady()
	{
		return false;
	}

	public static bool IsPreloadedInterstitialVideo()
	{
		return false;
	}

	public static void ShowRewardedInterstitial()
	{
	}
}
