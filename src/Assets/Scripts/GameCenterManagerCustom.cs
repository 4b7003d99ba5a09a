/*
 * Puts achievement and leaderboard calls to the Google Play plugin behind one persistent instance,
 * and provides a helper that extracts achievement IDs into a text file. Awake keeps the first
 * instance, initialises the game-center manager once, and destroys any duplicates. The display
 * calls do nothing unless the connection check passes. Achievements can be reported by index into
 * the built-in ID array, which is declared empty, or by name.
 */
using UnityEngine;
using System.IO;
using System;

public class GameCenterManagerCustom : MonoBehaviour {

	private int mLanguege;

	private static GameCenterManagerCustom	instance_ = null;

    private string[] ACHIEVEMENT_ID = new string[]
        {
        };
	public string[] ANDROID_LEADERBOARD_ID;
	public string[] IOS_LEADERBOARD_ID;

    void Awake()
    {
		if( null == instance_ )
		{
			instance_ = this;
			GameCenterManager.init();

            DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			Destroy( this.gameObject );
		}
    }


	void Start()
	{
        
		// mLanguege is 0 when the device language is Japanese and 1 otherwise.
		if( Application.systemLanguage.ToString() == "Japanese" )
		{
			mLanguege = 0;
		}else{
			mLanguege = 1;
		}
		
	}

	public static GameCenterManagerCustom instance
	{
		get
		{
			return instance_;
		}
	}

	public void Connect(){
		Singleton<GooglePlayConnection>.instance.connect();
	}

	public void DisConnect(){
		Singleton<GooglePlayConnection>.instance.disconnect();
	}

	public bool IsConnect(){
        return GooglePlayConnection.CheckState();
    }

    public void ShowAchivement()
	{
		if( IsConnect() )
		{
			GameCenterManager.showAchievements();
        }
    }

    public void ShowLeaderBoard()
	{
		if( IsConnect() )
		{
			Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
        }
    }

	public void ShowLeaderBoard( int _idIndex ){
		if( IsConnect() )
		{
			// _idIndex must be a valid index into ANDROID_LEADERBOARD_ID, or the array access
			// throws.
			Singleton<GooglePlayManager>.instance.showLeaderBoardById( ANDROID_LEADERBOARD_ID[_idIndex] );
        }
	}

	public void SubmitLeaderBoard( int _idIndex, int _score )
	{
		
    }

    public void ReportAchievement( int _idIndex )
	{

        // An index past the end only logs a message. A negative index is not caught here and
        // throws.
        if (_idIndex < ACHIEVEMENT_ID.Length) {
			GameCenterManager.registerAchievement(ACHIEVEMENT_ID[_idIndex]);
        }
		else
		{
            Debug.Log("Nothing Achievement");
        }
    }

    public void ReportAchievement(string _achievementName )
    {
        GameCenterManager.registerAchievement(_achievementName);
    }


    /// <summary>
    /// テキストファイルを出力
    /// </summary>
    public static void OutPutAchievementString()
	{
		// Each line of the resource file is split on double quotes, so every quoted value becomes
		// its own piece. For example, a line containing name="achievement_x" yields the piece
		// achievement_x, which is written out as "achievement_x", on its own line.
		string csvPath = Application.dataPath + "/Plugins/Android/res/values/ids.xml";
		string[] IDList = System.IO.File.ReadAllText( csvPath ).Split( '\n' );
		csvPath = Application.dataPath + "/Manager/GoogleManager/achievementdata.txt";
		// StreamWriter(path) replaces any existing file at the output path.
		StreamWriter sw = new StreamWriter(csvPath);

		for( int n=0; n<IDList.Length; ++n )
		{
			showText = IDList[n].Split( KUGIRI_STR, System.StringSplitOptions.RemoveEmptyEntries );
			for( int m=0; m<showText.Length; ++m )
			{
				if( showText[m].IndexOf( "achievement_" ) >= 0 )
				{
					sw.WriteLine("\"" + showText[m] + "\"," );
				}
			}
		}

		sw.Flush();
		sw.Close();
	}
	/// <summary>
	/// showText is a static scratch array that each input line overwrites inside
	/// OutPutAchievementString.
	/// </summary>
	static string[] CHECK_STRING;
	static string[] KUGIRI_STR = new string[]{ "\"" };
	static string[] showText;
}
