// Stand-in for Stan's Assets (Google Play / Game Center): never signed in, nothing is shown or reported.
public class Singleton<T> where T : new()
{
	private static T mInstance;

	public static T instance {
		get {
			if (mInstance == null) {
				mInstance = new T();
			}
			return mInstance;
		}
	}
}

public class GooglePlayConnection : Singleton<GooglePlayConnection>
{
	// サインインできる先はない
	public static bool CheckState()
	{
		return false;
	}

	public void connect()
	{
	}

	public void disconnect()
	{
	}
}

public class GooglePlayManager : Singleton<GooglePlayManager>
{
	public void showLeaderBoardsUI()
	{
	}

	public void showLeaderBoardById(string _leaderboardId)
	{
	}
}

public static class GameCenterManager
{
	public static void init()
	{
	}

	public static void showAchievements()
	{
	}

	public static void registerAchievement(string _achievementId)
	{
	}
}
