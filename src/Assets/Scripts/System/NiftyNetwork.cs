/*
 * Singleton MonoBehaviour that wraps the game's NCMB cloud traffic: server status and messages,
 * the daily challenge stage lookup and seeding of future days, ranking submission and retrieval
 * per play mode, and a local clock with a stamina regeneration timer driven by server time. Each
 * public Call* method does nothing while accessFlg is set; otherwise it stores the caller's
 * delegate, resets the matching result struct, shows the access dialog and starts a private *Async
 * chain of nested NCMB callbacks. Each chain first saves a server record ("NowTime", or
 * "ServerData" for the status call) so that its UpdateDate yields the current server time. That
 * time is shifted nine hours, restarts the local clock and keys the date-based queries. Results go
 * into public struct fields and then to the stored delegate. PlayerPrefs keeps the generated
 * player and stage IDs, the local best records per date or mode, reward flags and the stamina
 * start time.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using NCMB;

/**
* @file
* @brief 通信管理クラス定義.
* @details 通信管理クラスを定義する。
*/

/**
* @class NiftyNetwork
* @brief 通信管理クラス定義
*/
public class NiftyNetwork : SingletonCustom<NiftyNetwork>
{
	private const int MAX_PLAYED_STAGE_LIST = 100;		// プレイリストの最大数
	/// <summary>
	/// Cap on the stored recommend list, which Awake trims to this size. It is also assigned as a
	/// challenge query Limit, but that Limit is reassigned to MAX_CHALLENGE_STAGE_SAVE_DAYS before
	/// the query runs, so the later value decides.
	/// </summary>
	private const int MAX_RECOMMEND_STAGE_LIST = 120;		// おすすめリストの最大数
	/// <summary>
	/// Sizes both the stageId array and MyStageData.stageList. Awake generates one stage ID per
	/// slot under the keys "DEFINE_STAGE_ID_0" through "DEFINE_STAGE_ID_87".
	/// </summary>
	private const int MAX_MY_STAGE = 88;		// マイステージの最大数
	/// <summary>
	/// Sentinel meaning "no record". New challenge rows fill every unused day column with it,
	/// ranking queries exclude it, and local lookups return it when nothing is stored. Records are
	/// compared and sorted as strings, so smaller means faster only while every record keeps this
	/// same zero-padded width.
	/// </summary>
	private const string DEFAULT_RECORD = "00:00.00";		// 記録
	/// <summary>
	/// Sentinel for "no endless result". Endless ranking queries exclude rows whose distance equals
	/// it, and GetMyEndlessRankData returns it when nothing is stored.
	/// </summary>
	private const int DEFAULT_DISTANCE = 0;		// 距離
	/// <summary>
	/// Number of stage numbers drawn for each seeded challenge day. It also sizes
	/// StageData.stageData, which receives the fetched stage numbers.
	/// </summary>
	private const int MAX_CHALLENGE_STAGE = 2;		// チャレンジステージ
	/// <summary>
	/// Used as the Limit for both the past and the future ChallengeStage queries. It is also the
	/// number of future days that ChallengeStageAsync keeps seeded.
	/// </summary>
	private const int MAX_CHALLENGE_STAGE_SAVE_DAYS = 10;		// チャレンジステージ保持日数
	/// <summary>
	/// PlayerPrefs flag: when it reads 0 or is absent, Awake treats the run as a first launch and
	/// generates a creator ID.
	/// </summary>
	public const string DEFINE_SIGN_UP = "DEFINE_SIGN_UP";		// 初回起動済か
	public const string DEFINE_CREATOR_ID = "DEFINE_CREATOR_ID";		// クリエイターのＩＤ
	/// <summary>
	/// Awake builds its stage-ID keys by concatenating "DEFINE_STAGE_ID_" with the index, so these
	/// four constants match only slots 0 to 3.
	/// </summary>
	public const string DEFINE_STAGE_ID_0 = "DEFINE_STAGE_ID_0";		// ステージのＩＤ０
	public const string DEFINE_STAGE_ID_1 = "DEFINE_STAGE_ID_1";		// ステージのＩＤ１
	public const string DEFINE_STAGE_ID_2 = "DEFINE_STAGE_ID_2";		// ステージのＩＤ２
	public const string DEFINE_STAGE_ID_3 = "DEFINE_STAGE_ID_3";		// ステージのＩＤ３
	public const string DEFINE_PLAYED_STAGE_LIST = "DEFINE_PLAYED_STAGE_LIST";		// プレイリスト
	public const string DEFINE_RECOMMEND_STAGE_LIST = "DEFINE_RECOMMEND_STAGE_LIST";		// おすすめリスト
	/// <summary>
	/// Holds the stamina start time written with DateTime.ToString(). The string of a default
	/// DateTime means the timer is not running.
	/// </summary>
	public const string DEFINE_START_HEAL_TIME = "DEFINE_START_HEAL_TIME";		// 回復開始時間
	/// <summary>
	/// Date string of the last day StaminaHeal saw. A different day triggers a full refill.
	/// </summary>
	public const string DEFINE_CHALLENGE_PLAY_DAY = "DEFINE_CHALLENGE_PLAY_DAY";		// 最後のチャレンジプレイ日
	/// <summary>
	/// Column names used in NCMB records.
	/// </summary>
	public const string FIELD_STAGE_ID = "stageId";
	public const string FIELD_CREATOR_ID = "creatorId";
	public const string FIELD_STAGE_DATA = "stageData";
	public const string FIELD_CREATE_TIME = "createTime";
	public const string FIELD_STATE = "state";
	public const string FIELD_GIMMICK = "gimmick";
	public const string FIELD_USER_NAME = "userName";
	public const string FIELD_RULER = "ruler";
	/// <summary>
	/// Month columns hold "yyyy/MM" strings from GetMonthString. A challenge ranking row belongs to
	/// one creator and one month.
	/// </summary>
	public const string FIELD_MONTH = "month";
	/// <summary>
	/// Day columns are named by prefixing the day number, so the record for day 15 lives in
	/// "15days". A new challenge row creates columns 1 to 31.
	/// </summary>
	public const string FIELD_DAYS = "days";
	/// <summary>
	/// ChallengeStage dates are "yyyy/MM/dd" strings, so the range filters and sorts on them
	/// compare text. That order matches calendar order only because the width is fixed.
	/// </summary>
	public const string FIELD_DATE = "date";
	public const string FIELD_POINT = "point";
	/// <summary>
	/// ServerData column holding comma-separated creator IDs. The ranking queries split it and
	/// exclude those IDs.
	/// </summary>
	public const string BAN_ID = "banId";
	public const string FIELD_RECORD = "record";
	public const string FIELD_DISTANCE = "distance";
	/// <summary>
	/// NCMB class names for the per-mode ranking tables. SendRankAsync and GetRankAsync pick one
	/// with a switch that falls back to the easy table for any unmatched mode.
	/// </summary>
	public const string CLASS_EASY_RANKING = "EasyRanking";
	public const string CLASS_NORMAL_RANKING = "NormalRanking";
	public const string CLASS_HARD_RANKING = "HardRanking";
	public const string CLASS_ENDLESS_RANKING = "EndlessRanking";
	public const string CLASS_CHALLENGE_RANKING = "ChallengeRanking";
	/// <summary>
	/// Class holding one record per date, whose stageData array lists the stage numbers to play
	/// that day.
	/// </summary>
	public const string CLASS_CHALLENGE_STAGE = "ChallengeStage";
	public const string CLASS_VERY_HARD_RANKING = "VeryHardRanking";

	/// <summary>
	/// PlayerPrefs key for the date of the challenge fetched most recently. SetNowChallengeRecord
	/// and GetNowChallengeRecord read it, so they work in a session that has not fetched a stage
	/// yet.
	/// </summary>
	public const string NOW_CHALLENGE_STAGE_DAY = "NOW_CHALLENGE_STAGE_DAY";		// スタート時のチャレンジ日付

	/// <summary>
	/// Numbered explicitly from -1, so NONE is 0 and RECCOMEND is 1.
	/// </summary>
	public enum STATE_KIND {			// 状態定数
		BAN = -1,				// BAN
		NONE,						// なし
		RECCOMEND,				// おすすめ
	};

	public enum SERVER_KIND {			// サーバー定数
		NORMAL = 0,
		MESSAGE,
		ERROR,
	};

	/// <summary>
	/// Each delegate type is paired with a field holding the callback of the request in flight.
	/// Every Call* replaces it, and the NCMB callbacks invoke it if it is not null.
	/// </summary>
	public delegate void CompleteServer(ReturnServer server);	// 制定デリゲートを作成する
	CompleteServer callbackServer = null;

	public delegate void CompleteTime(ReturnTime time);	// 制定デリゲートを作成する
	CompleteTime callbackTime = null;

	public delegate void CompleteMyStageData( MyStageData value );	// 制定デリゲートを作成する
	CompleteMyStageData callbackMyStageData = null;

	public delegate void CompleteOtherStageData( StageData value );	// 制定デリゲートを作成する
	CompleteOtherStageData callbackOtherStageData = null;

	public delegate void CompleteSendRank( ReturnSendRank send );	// 制定デリゲートを作成する
	CompleteSendRank callbackSendRank = null;

	public delegate void CompleteGetRank( ReturnGetRank get );	// 制定デリゲートを作成する
	CompleteGetRank callbackGetRank = null;

	public delegate void CompleteSupport( ReturnSupport value );	// 制定デリゲートを作成する
	CompleteSupport callbackSupport = null;

	/// <summary>
	/// Result of CallServer. Values are copied from the first ServerData record.
	/// </summary>
	public struct ReturnServer
	{
		public bool	success;
		public int		android;
		public int		ios;
		public int		state;
		public string	message;
		public int		maxRanking;
		public int		yesterdayRankNum;
		public string	banId;		// BAN対象ID

		/// <summary>
		/// Defaults: version numbers of 1, maxRanking of 100 (later used as the ranking array size
		/// and query Limit), and yesterdayRankNum of -1, meaning yesterday's place was not
		/// computed.
		/// </summary>
		public void Init()
		{
			success		= false;
			android		= 1;
			ios				= 1;
			state				= 0;
			message		= string.Empty;
			maxRanking	= 100;
			yesterdayRankNum	= -1;
			banId		= string.Empty;
		}
	}

	/// <summary>
	/// Result of CallRetryTime. switchStage is true when the server date no longer equals
	/// nowChallengeStageDay.
	/// </summary>
	public struct ReturnTime
	{
		public bool	success;
		public bool	switchStage;

		public void Init()
		{
			success		= false;
			switchStage		= false;
		}
	}

	/// <summary>
	/// Result of CallSendRank. For challenge sends, switchStage is true when the day changed since
	/// the stage was fetched; nothing is sent then, yet success is still true.
	/// </summary>
	public struct ReturnSendRank
	{
		public bool	success;
		public bool	switchStage;

		public void Init()
		{
			success		= false;
			switchStage		= false;
		}
	}

	/// <summary>
	/// One ranking line. num is the 1-based place and -1 when unranked. record holds a time string,
	/// distance holds an endless result, and rulerNo holds stage numbers.
	/// </summary>
	public struct RankData		// ランキングデータ
	{
		public int			index;	// リストのインデックス
		public int			num;	// 自身の順位
		public int[]		rulerNo;
		public string		creatorId;
		public string		userName;
		public string		record;
		public int			distance;

		/// <summary>
		/// Allocates a two-entry rulerNo and marks the entry unranked. creatorId, userName and
		/// record are left unassigned.
		/// </summary>
		public void Init()
		{
			index = 0;
			rulerNo = new int[2];
			num = -1;
		}
	}

	/// <summary>
	/// count is the number of filled rankList entries. Above 99 it is rounded down to a hundred,
	/// capped at 500.
	/// </summary>
	public struct ReturnGetRank
	{
		public bool			success;
		public int			count;
		public RankData[]	rankList;
		public RankData		myRank;

		/// <summary>
		/// Resets only success and myRank. rankList and count keep their old values until a
		/// Get*Async call reallocates rankList.
		/// </summary>
		public void Init()
		{
			success		= false;
				myRank.Init();
		}
	}

	public struct StageData		// ステージデータ
	{
		public bool			success;
		public bool			mismatch;		// 提供日時が違う
		public bool			unsupport;		// バージョン違い
		public string		creatorId;
		public int[]			stageData;
		public int			state;

		/// <summary>
		/// Gives stageData MAX_CHALLENGE_STAGE slots, which ChallengeStageAsync fills from the
		/// server array.
		/// </summary>
		public void Init()
		{
			success = false;
			mismatch = false;
			unsupport = false;
			creatorId = string.Empty;
			stageData = new int[MAX_CHALLENGE_STAGE];
			state = 0;
		}
		/// <summary>
		/// Unlike Init, this fills creatorId from the stored player ID and leaves mismatch and
		/// unsupport as they were.
		/// </summary>
		public void InitIndex(int index)
		{
			success = false;
			creatorId = PlayerPrefs.GetString(DEFINE_CREATOR_ID);
			stageData = new int[MAX_CHALLENGE_STAGE];
			state = 0;
		}
	}

	public struct MyStageData
	{
		public bool			success;
		public StageData[]	stageList;

		/// <summary>
		/// Builds MAX_MY_STAGE entries, each through InitIndex, so every entry carries the player's
		/// creator ID.
		/// </summary>
		public void Init()
		{
			success = false;

			stageList = new StageData[NiftyNetwork.MAX_MY_STAGE];
			for(int i = 0;i < stageList.Length;i++)
			{
				stageList[i].InitIndex(i);
			}
		}
	}

	public struct ReturnSupport
	{
		public bool	success;
		public int		point;

		public void Init()
		{
			success		= false;
			point		= 0;
		}
	}

	/// <summary>
	/// These are structs, so each callback receives a copy. Later changes to these fields do not
	/// reach a value a callback already holds.
	/// </summary>
	public ReturnServer returnServer;
	public ReturnTime returnTime;
	public MyStageData myStageData;
	public StageData otherStageData;
	public ReturnSendRank returnSendRank;
	public ReturnGetRank returnGetRank;
	public ReturnSupport returnSupport;

	/// <summary>
	/// 20-character ID loaded in Awake. It identifies the player's ranking rows and appears in
	/// results as the player's own ID.
	/// </summary>
	string		creatorId = string.Empty;							// クリエイターID
	/// <summary>
	/// One 10-character ID per slot, generated once and then persisted.
	/// </summary>
	string[]	stageId = new string[NiftyNetwork.MAX_MY_STAGE];	// ステージID
	string		chooseString = string.Empty;						// 抽選結果保存

	/// <summary>
	/// Busy flag. While it is true, every Call* returns at once and the new callback is never
	/// invoked. The async chains clear it; ShowAccessDialog can also set or clear it.
	/// </summary>
	[SerializeField]
	private bool					accessFlg;
	private int					accessNum;
	[SerializeField]
	private AccessDialog	accessDialog;					// 通知用ウィンドウ
		 
	[SerializeField]
	private List<string>			playedStageList = new List<string>();		// プレイリスト
	[SerializeField]
	private List<string>			recommendStageList = new List<string>();	// おすすめリスト
	[SerializeField]
	private List<string>			playedStageTimeList = new List<string>();		// プレイリスト（日付）
	[SerializeField]
	private List<string>			recommendStageTimeList = new List<string>();	// おすすめリスト（日付）
	[SerializeField]
	private int						myListNum;	// マイリストの読み込み数

	/// <summary>
	/// Flag for the first access.
	/// </summary>
	bool		myListFirstAccesss;		// 初回アクセスフラグ
	/// <summary>
	/// Set by StartClock. Until then, FixedUpdate leaves clockTime at the default DateTime.
	/// </summary>
	bool		startClockFlg;			// 時計起動フラグ
	/// <summary>
	/// Estimated server time: the last server timestamp plus the real seconds elapsed since it
	/// arrived.
	/// </summary>
	DateTime	clockTime;				// 更新された時間
	DateTime	startClockTime;			// 開始時の時間
	/// <summary>
	/// Value of Time.realtimeSinceStartup when the clock was last started.
	/// </summary>
	float		startRealTime;			// 現実の開始時の時間

	/// <summary>
	/// Ten minutes of clock time per stamina point.
	/// </summary>
	System.TimeSpan		healTimeSpan = new System.TimeSpan( 0, 10, 0 );
	/// <summary>
	/// Point from which stamina regeneration is measured. StaminaHealed moves it forward as points
	/// are granted.
	/// </summary>
	DateTime		startHealTime;
	/// <summary>
	/// True once StaminaDamage has run. It is cleared when StaminaHealed reports the maximum was
	/// reached.
	/// </summary>
	bool		startHealFlg;

	/// <summary>
	/// Set only by ChallengeStageAsync and not reloaded in Awake. Until a challenge fetch in this
	/// session, it is null, so SendChallengeRankAsync and RetryTimeAsync report switchStage.
	/// </summary>
	string	nowChallengeStageDay;	// 現在のチャレンジ意義ステージ日付
	/// <summary>
	/// Cached result of CheckRegisteredChallengeToday, returned by IsRegisteredToday.
	/// </summary>
	bool		registeredFlg;		// 現在のチャレンジにランキング登録されているか
	/// <summary>
	/// Midnight following the current challenge date. GetTimeLeft counts down to it.
	/// </summary>
	DateTime	nextDay;			// 次の日
	/// <summary>
	/// When true, every server timestamp gets debugTime added before use.
	/// </summary>
	bool		debugTimeFlg = false;	// デバッグ用時刻変更フラグ
	TimeSpan	debugTime = new TimeSpan( 0, 0, 0 );		// デバッグ用日数

	// Use this for initialization
	void Awake()
	{
		// A stored flag of 0 means first launch: a new creator ID is generated and stored, and the
		// flag is set so later launches keep the same ID.
		if( PlayerPrefs.GetInt( DEFINE_SIGN_UP, 0 ) == 0 )
		{
			creatorId = GenerateId(20);
			PlayerPrefs.SetString( DEFINE_CREATOR_ID, creatorId );
			PlayerPrefs.SetInt( DEFINE_SIGN_UP, 1 );
		}

		// Read back from PlayerPrefs on both paths, so the field always matches the stored value.
		creatorId = PlayerPrefs.GetString( DEFINE_CREATOR_ID );

		// Any slot with no stored ID gets a new one. Existing IDs survive restarts and only
		// missing slots are filled.
		for( int i = 0; i < stageId.Length; i++ )
		{
			stageId[i] = PlayerPrefs.GetString( "DEFINE_STAGE_ID_" + i, string.Empty );
			if( stageId[i] == string.Empty )
			{
				stageId[i] = GenerateId(10);
				PlayerPrefs.SetString( "DEFINE_STAGE_ID_" + i, stageId[i] );
			}
		}

		// Flushes the new IDs to disk before the rest of startup.
		PlayerPrefs.Save();

		playedStageList = PlayerPrefsUtility.LoadList<string>( DEFINE_PLAYED_STAGE_LIST );
		recommendStageList = PlayerPrefsUtility.LoadList<string>( DEFINE_RECOMMEND_STAGE_LIST );
		int count = 0;
		// Removes entries from the front, the oldest added, until at most MAX_RECOMMEND_STAGE_LIST
		// remain. The trimmed list is then saved back.
		while( recommendStageList.Count > MAX_RECOMMEND_STAGE_LIST )
		{
			recommendStageList.RemoveAt(0);
			count++;
		}
		PlayerPrefsUtility.SaveList<string>( DEFINE_RECOMMEND_STAGE_LIST, recommendStageList );

		// myStageData gets its 88 entries here, and otherStageData gets its stage-number array.
		myStageData.Init();
		otherStageData.Init();

		// clockTime is the default DateTime until a server response calls StartClock.
		clockTime = new DateTime();
		startHealTime = new DateTime();
	}

	/// <summary>
	/// Runs on the physics step and advances clockTime by real elapsed time.
	/// Time.realtimeSinceStartup ignores timeScale, so the clock keeps going while the game is
	/// paused. Example: started at 100.0 s real with a server time of 12:00:00, it reads 12:00:30.5
	/// at 130.5 s.
	/// </summary>
	void FixedUpdate()
	{
		if( startClockFlg )
		{
			clockTime = startClockTime.AddSeconds( Time.realtimeSinceStartup - startRealTime );
		}
	}

	/**
	* @brief チャレンジライドステージ取得
	* @return なし。
	*/
	public void CallChallengeStage(bool autoHide = true, CompleteOtherStageData _callback = null)
	{
		// Busy guard shared by every Call* method. A request made while another runs is dropped
		// silently, so callers should check GetAccessFlg or expect no callback.
		if (accessFlg)
		{
			return;
		}

		callbackOtherStageData = _callback;
		accessFlg = true;
		accessDialog.Show();
		// Resets success and the flags and gives a fresh stage array, so no numbers from a
		// previous fetch remain.
		otherStageData.Init();

		ChallengeStageAsync(autoHide);
	}

	/**
	* @brief チャレンジランキングランキングデータ送信
	* @return なし。
	*/
	public void CallSendRank(string userName, string record = null, int[] ruler = null, int distance = -1, bool autoHide = true, CompleteSendRank _callback = null, GameSaveData.PlayMode mode = GameSaveData.PlayMode.NONE)
	{
		// Sends the player's result. CHALLENGE mode goes to the monthly challenge table keyed by
		// day. Every other mode, including the NONE default, goes to SendRankAsync, which writes
		// to the easy table for any mode it does not match.
		if (accessFlg)
		{
			return;
		}

		callbackSendRank = _callback;
		returnSendRank.Init();
		accessFlg = true;
		accessDialog.Show();

		// 送信
		if( mode == GameSaveData.PlayMode.CHALLENGE )
		{
			SendChallengeRankAsync(userName, record, ruler, autoHide);
		}
		else
		{
			SendRankAsync(userName, record, ruler, distance, autoHide, mode);
		}
	}

	/**
	* @brief チャレンジランキングランキングデータ取得
	* @return なし。
	*/
	public void CallGetChallengeRank(bool today, bool autoHide = true, CompleteGetRank _callback = null)
	{
		// today selects the current day's challenge ranking; false selects yesterday's, which may
		// lie in the previous month.
		if (accessFlg)
		{
			return;
		}

		callbackGetRank = _callback;
		returnGetRank.Init();
		accessFlg = true;
		accessDialog.Show();

		GetChallengeRankAsync(today, autoHide);
	}

	/**
	* @brief ランキングデータ取得
	* @return なし。
	*/
	public void CallGetRank(GameSaveData.PlayMode _mode, bool autoHide = true, CompleteGetRank _callback = null)
	{
		// GetRankAsync reads returnServer.maxRanking and banId, so it relies on a CallServer that
		// has already filled returnServer.
		if (accessFlg)
		{
			return;
		}

		callbackGetRank = _callback;
		returnGetRank.Init();
		accessFlg = true;
		accessDialog.Show();

		GetRankAsync(_mode, autoHide);
	}

	/**
	* @brief 時間取得
	* @return なし。
	*/
	public void CallRetryTime(bool autoHide = true, CompleteTime _callback = null)
	{
		// Refreshes the clock from the server and reports whether the challenge day changed since
		// the stage was fetched.
		if (accessFlg)
		{
			return;
		}

		callbackTime = _callback;
		returnTime.Init();
		accessFlg = true;
		accessDialog.Show();

		RetryTimeAsync(autoHide);
	}

	/**
	* @brief サーバーメッセージ取得
	* @return なし。
	*/
	public void CallServer(bool autoHide = true, CompleteServer _callback = null)
	{
		// Fetches the server status record and, when conditions hold, yesterday's challenge place.
		// Ranking calls use the maxRanking and banId it stores.
		if (accessFlg)
		{
			return;
		}

		callbackServer = _callback;
		returnServer.Init();
		accessFlg = true;
		accessDialog.Show();

		GetServerAsync(autoHide);
	}

	/// <summary>
	/// Chain of four steps: get server time, set the challenge day and clock, read the latest stage
	/// on or before today, and finally make sure the next ten days have stage records. The NowTime
	/// class needs at least one record, since objectList[0] is read without a check.
	/// </summary>
	private void ChallengeStageAsync (bool autoHide)
	{
		DateTime nowDateTime = new DateTime();
		string nowDateTimeString = "2016/01/01";

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			// Failure at the first step: the callback gets success false with mismatch unset.
			if (e != null) {
				//検索失敗時の処理
				accessFlg = false;
				accessDialog.Hide();
				if (callbackOtherStageData != null)
				{
					otherStageData.success = false;
					callbackOtherStageData(otherStageData);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						accessFlg = false;
						accessDialog.Hide();
						if (callbackOtherStageData != null)
						{
							otherStageData.success = false;
							callbackOtherStageData(otherStageData);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						//保存成功時の処理
						accessFlg = false;
						if (autoHide)
						{
							accessDialog.Hide();
						}

						// The server timestamp is shifted nine hours before any date string is
						// made, so day changes follow the shifted clock rather than the device
						// clock.
						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						nowDateTimeString = GetDateString( nowDateTime );

						// Stored both in memory and in PlayerPrefs. Later sends and time checks
						// compare the current date against this value.
						nowChallengeStageDay = nowDateTimeString;
						PlayerPrefs.SetString( NOW_CHALLENGE_STAGE_DAY, nowChallengeStageDay );

						// 登録済みかどうかチェック
						CheckRegisteredChallengeToday( nowDateTimeString );

						// 時計の開始
						StartClock( nowDateTime );

						// 10日分ステージデータ取得
						NCMBQuery<NCMBObject> queryChallengeStage = new NCMBQuery<NCMBObject>( CLASS_CHALLENGE_STAGE );
						queryChallengeStage.Limit = MAX_RECOMMEND_STAGE_LIST;
						queryChallengeStage.OrderByDescending( FIELD_DATE );
						queryChallengeStage.AddDescendingOrder("updateDate");
						// 現在日付以下
						queryChallengeStage.WhereLessThanOrEqualTo( FIELD_DATE, nowDateTimeString );
						queryChallengeStage.Limit = MAX_CHALLENGE_STAGE_SAVE_DAYS;
						queryChallengeStage.FindAsync ((List<NCMBObject> stageList, NCMBException e3) => {
							if (e3 != null) {
								//検索失敗時の処理
								accessFlg = false;
								accessDialog.Hide();
								if (callbackOtherStageData != null)
								{
									otherStageData.success = false;
									callbackOtherStageData(otherStageData);
								}
							} 
							else
							{
								//検索成功時の処理
								if( stageList.Count == 0 )
								{
									accessFlg = false;
									accessDialog.Hide();
									if (callbackOtherStageData != null)
									{
										otherStageData.success = false;
										otherStageData.mismatch = true;
										callbackOtherStageData(otherStageData);
									}
									return;
								}
								NCMBObject stage = stageList[0];

								accessFlg = false;
								if (autoHide)
								{
									accessDialog.Hide();
								}

								// NCMB returns the stored numbers as an ArrayList of doubles. They
								// are converted and truncated to int into stageData, which Init
								// sized to two slots.
								double[] ruler = (double[])((ArrayList)stage[ FIELD_STAGE_DATA ]).ToArray(typeof( double ));
								for( int i = 0; i < ruler.Length; i++ )
								{
									otherStageData.stageData[i] = (int)ruler[i];
								}
								// The caller is answered here, before the seeding below. If the
								// future query then fails, the same callback is invoked a second
								// time with success false.
								if (callbackOtherStageData != null)
								{
									otherStageData.success = true;
									callbackOtherStageData(otherStageData);
								}

								//----------------
								// 先１０日分リスト取得
								NCMBQuery<NCMBObject> queryFutureChallengeStage = new NCMBQuery<NCMBObject>( CLASS_CHALLENGE_STAGE );
								queryFutureChallengeStage.Limit = MAX_RECOMMEND_STAGE_LIST;
								queryFutureChallengeStage.OrderByAscending( NiftyNetwork.FIELD_DATE );
								queryFutureChallengeStage.AddAscendingOrder("updateDate");
								queryFutureChallengeStage.WhereGreaterThanOrEqualTo( NiftyNetwork.FIELD_DATE, GetDateString(nowDateTime.AddDays(1), true) );
								queryFutureChallengeStage.Limit = NiftyNetwork.MAX_CHALLENGE_STAGE_SAVE_DAYS;
								queryFutureChallengeStage.FindAsync ((List<NCMBObject> futureStageList, NCMBException e4) => {
									if (e4 != null) {
									//検索失敗時の処理
									accessFlg = false;
									accessDialog.Hide();
										if (callbackOtherStageData != null)
										{
											otherStageData.success = false;
											callbackOtherStageData(otherStageData);
										}
									} 
									else
									{
										// Missing days are chosen by position, not by checking
										// which dates exist. With 3 found, i runs 3 to 9, creating
										// records for today+4 through today+10. Each new record
										// gets MAX_CHALLENGE_STAGE random stage numbers.
										if( futureStageList.Count < NiftyNetwork.MAX_CHALLENGE_STAGE_SAVE_DAYS )
										{
											for (int i = futureStageList.Count; i < NiftyNetwork.MAX_CHALLENGE_STAGE_SAVE_DAYS; i++)
											{
												NCMBObject challengeStage = new NCMBObject(CLASS_CHALLENGE_STAGE);
												System.Collections.ArrayList regArray = new System.Collections.ArrayList();
												challengeStage[NiftyNetwork.FIELD_DATE] = GetDateString( nowDateTime.AddDays(1 + i), true );
												int no = 0;
												for (int j = 0; j < MAX_CHALLENGE_STAGE; j++)
												{
													// ランダムでステージ抽選
													no = UnityEngine.Random.Range(0,GameSaveData.MAX_SELECT_CHALLENGE_STAGE);
													if( no == 62 )
													{
														no = 0;
													}
													regArray.Add( no );
												}
												challengeStage[NiftyNetwork.FIELD_STAGE_DATA] = regArray;
												
												//Save the data
												challengeStage.SaveAsync ();
											}
										}
									}
								});
								//----------------
							}
						});
					}
				});
			}
		});
	}

	/**
	* @brief チャレンジランキングランキングデータ送信
	* @return なし。
	*/
	private void SendChallengeRankAsync(string userName, string record, int[] ruler, bool autoHide)
	{
		// Writes the player's time into the current month's challenge row, in the column for
		// today's day number. It first checks that the server date still equals
		// nowChallengeStageDay.
		DateTime nowDateTime = new DateTime();
		string nowDateMonthString = "2016/01";
		string nowDateTimeString = "2016/01/01";

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				accessFlg = false;
				accessDialog.Hide();
				if (callbackSendRank != null)
				{
					returnSendRank.success = false;
					callbackSendRank(returnSendRank);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						accessFlg = false;
						accessDialog.Hide();
						if (callbackSendRank != null)
						{
							returnSendRank.success = false;
							callbackSendRank(returnSendRank);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						//保存成功時の処理
						accessFlg = false;
						if (autoHide)
						{
							accessDialog.Hide();
						}
						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						nowDateMonthString = GetMonthString( nowDateTime );
						nowDateTimeString = GetDateString( nowDateTime );
						// 時計の開始
						StartClock( nowDateTime );

						// The date changed since the stage was fetched, so nothing is sent. The
						// callback gets success and switchStage so the caller can reload the new
						// stage.
						if( nowChallengeStageDay != nowDateTimeString )
						{
							accessFlg = false;
							if (autoHide)
							{
								accessDialog.Hide();
							}
							if( callbackSendRank != null )
							{
								returnSendRank.success = true;
								returnSendRank.switchStage = true;
								callbackSendRank(returnSendRank);
							}
						}
						else
						{
							// Looks up the player's row for this month, oldest first. Only
							// rankList[0] is updated, so a single row per creator and month is
							// used.
							NCMBQuery<NCMBObject> queryRank = new NCMBQuery<NCMBObject> (CLASS_CHALLENGE_RANKING);
							queryRank.WhereEqualTo (FIELD_CREATOR_ID, creatorId);
							queryRank.WhereEqualTo (FIELD_MONTH, nowDateMonthString );
							queryRank.OrderByAscending( "createDate" );
							queryRank.FindAsync ((List<NCMBObject> rankList, NCMBException e3) => {
								if (e3 != null) {
									//検索失敗時の処理
									accessFlg = false;
									accessDialog.Hide();
									if (callbackSendRank != null)
									{
										returnSendRank.success = false;
										callbackSendRank(returnSendRank);
									}
									accessFlg = false;
								} else {
									int day = nowDateTime.Day;

									//検索成功時の処理
									if( rankList.Count != 0 )
									{
										rankList[0][ FIELD_CREATOR_ID ] = creatorId;
										rankList[0][ FIELD_USER_NAME ] = userName;
										// Overwrites today's column with the given record without
										// comparing it to the stored one; isChallengeBestScore
										// exists for that comparison. On day 15 this writes
										// "15days".
										rankList[0][ day + FIELD_DAYS ] = record;
										rankList[0][ FIELD_RULER ] = ruler;
										if( System.Convert.ToString(rankList[0][ FIELD_MONTH ]) != nowDateMonthString )
										{
											rankList[0][ FIELD_MONTH ] = nowDateMonthString;
										}
										rankList[0].SaveAsync (d => {
											if (d != null) {
												// 失敗
												if (callbackSendRank != null)
												{
													returnSendRank.success = false;
													callbackSendRank(returnSendRank);
												}
												accessFlg = false;
												accessDialog.Hide();
											} else {
												// 成功
												accessFlg = false;
												if( autoHide )
												{
													accessDialog.Hide();
												}
												// After a successful save, the record is stored
												// locally under today's date and registeredFlg is
												// recomputed from it.
												SaveMyChallengeRankData( nowDateTimeString, userName, record);
												CheckRegisteredChallengeToday( nowDateTimeString );
												if( callbackSendRank != null )
												{
													returnSendRank.success = true;
													callbackSendRank(returnSendRank);
												}
											}
										});
									}
									else
									{
										// 新規登録
										NCMBObject rank = new NCMBObject(CLASS_CHALLENGE_RANKING);
										rank[ FIELD_CREATOR_ID ] = creatorId;
										rank[ FIELD_USER_NAME ] = userName;
										rank[ FIELD_MONTH ] = nowDateMonthString;
										rank[ FIELD_RULER ] = ruler;
										for( int i = 1; i <= 31; i++ )
										{
											if( i == day )
											{
												rank[ i + FIELD_DAYS ] = record;
											}
											else
											{
												rank[ i + FIELD_DAYS ] = DEFAULT_RECORD;
											}
										}

										rank.SaveAsync (d => {
											if (d != null) {
												// 失敗
												accessFlg = false;
												accessDialog.Hide();
												if (callbackSendRank != null)
												{
													returnSendRank.success = false;
													callbackSendRank(returnSendRank);
												}
												accessFlg = false;
											} else {
												// 成功
												accessFlg = false;
												if (autoHide)
												{
													accessDialog.Hide();
												}
												SaveMyChallengeRankData( nowDateTimeString, userName, record);
												CheckRegisteredChallengeToday( nowDateTimeString );
												if( callbackSendRank != null )
												{
													returnSendRank.success = true;
													callbackSendRank(returnSendRank);
												}
											}
										});
									}
								}
							});
						}
					}
				});
			}
		});

	}

	/**
	* @brief ランキングデータ送信
	* @return なし。
	*/
	private void SendRankAsync(string userName, string record, int[] ruler, int distance, bool autoHide, GameSaveData.PlayMode playMode)
	{
		// Writes to the table chosen from playMode, reusing the creator's oldest row or creating
		// one. Endless stores distance and the ruler array; other modes store record. Values are
		// overwritten as given.
		DateTime nowDateTime = new DateTime();
		string nowDateMonthString = "2016/01";
		string nowDateTimeString = "2016/01/01";

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				accessFlg = false;
				accessDialog.Hide();
				if (callbackSendRank != null)
				{
					returnSendRank.success = false;
					callbackSendRank(returnSendRank);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						accessFlg = false;
						accessDialog.Hide();
						if (callbackSendRank != null)
						{
							returnSendRank.success = false;
							callbackSendRank(returnSendRank);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						//保存成功時の処理
						accessFlg = false;
						if (autoHide)
						{
							accessDialog.Hide();
						}
						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						nowDateMonthString = GetMonthString( nowDateTime );
						nowDateTimeString = GetDateString( nowDateTime );
						// 時計の開始
						StartClock( nowDateTime );

						{
							// Any mode not matched below keeps the easy table.
							string mode = CLASS_EASY_RANKING;
							switch( playMode )
							{
							case GameSaveData.PlayMode.EASY:
								mode = CLASS_EASY_RANKING;
								break;
							case GameSaveData.PlayMode.NORMAL:
								mode = CLASS_NORMAL_RANKING;
								break;
							case GameSaveData.PlayMode.HARD:
								mode = CLASS_HARD_RANKING;
								break;
							case GameSaveData.PlayMode.ENDLESS:
								mode = CLASS_ENDLESS_RANKING;
								break;
							case GameSaveData.PlayMode.VERY_HARD:
								mode = CLASS_VERY_HARD_RANKING;
								break;
							}

							NCMBQuery<NCMBObject> queryRank = new NCMBQuery<NCMBObject>(mode);
							queryRank.WhereEqualTo (FIELD_CREATOR_ID, creatorId);
							queryRank.OrderByAscending( "createDate" );
							queryRank.FindAsync ((List<NCMBObject> rankList, NCMBException e3) => {
								if (e3 != null) {
									//検索失敗時の処理
									accessFlg = false;
									accessDialog.Hide();
									if (callbackSendRank != null)
									{
										returnSendRank.success = false;
										callbackSendRank(returnSendRank);
									}
									accessFlg = false;
								} else {
									int day = nowDateTime.Day;
									//検索成功時の処理
									NCMBObject rank = null;
									if( rankList.Count != 0 )
									{
										rank = rankList[0];
									}
									else
									{
										// 新規登録
										rank = new NCMBObject( mode );
									}
									rank[ FIELD_CREATOR_ID ] = creatorId;
									rank[ FIELD_USER_NAME ] = userName;
									
									if( playMode == GameSaveData.PlayMode.ENDLESS )
									{
										rank[ FIELD_RULER ] = ruler;
										rank[FIELD_DISTANCE] = distance;
									}
									else
									{
										rank[ FIELD_RECORD ] = record;
									}

									rank.SaveAsync (d => {
										if (d != null) {
											// 失敗
											if (callbackSendRank != null)
											{
												returnSendRank.success = false;
												callbackSendRank(returnSendRank);
											}
											accessFlg = false;
											accessDialog.Hide();
										} else {
											// 成功
											accessFlg = false;
											if (autoHide)
											{
												accessDialog.Hide();
											}
											// The local copy used by GetMyRankData or
											// GetMyEndlessRankData is written only after the
											// server save succeeds.
											if( playMode != GameSaveData.PlayMode.ENDLESS )
											{
												SaveMyRankData( userName, record, playMode);
											}
											else
											{
												SaveMyEndlessRankData( userName, distance );
											}
											if( callbackSendRank != null )
											{
												returnSendRank.success = true;
												callbackSendRank(returnSendRank);
											}
										}
									} );
								}
							});
						}
					}
				});
			}
		});
	}

	/**
	* @brief チャレンジランキングランキングデータ取得
	* @return なし。
	*/
	private void GetChallengeRankAsync(bool today, bool autoHide)
	{
		// Builds the challenge ranking for today or yesterday. It reads up to maxRanking rows,
		// sorted fastest first, and then finds the player's own place from the list or with a
		// count query.
		DateTime nowDateTime = new DateTime();
		string nowDateMonthString = "2016/01";
		string beforeDateMonthString = "2016/01";
		string nowDateTimeString = "2016/01/01";

		// Sized from returnServer.maxRanking before the request, so the list can hold at most that
		// many entries.
		returnGetRank.rankList = new RankData[returnServer.maxRanking];

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				accessFlg = false;
				accessDialog.Hide();
				if (callbackGetRank != null)
				{
					returnGetRank.success = false;
					callbackGetRank(returnGetRank);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						accessFlg = false;
						accessDialog.Hide();
						if (callbackGetRank != null)
						{
							returnGetRank.success = false;
							callbackGetRank(returnGetRank);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						NCMBQuery<NCMBObject> queryRank;

						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						nowDateMonthString = GetMonthString( nowDateTime );
						// Month of the previous day. On the first of a month it gives the previous
						// month's string, which the yesterday query needs.
						beforeDateMonthString = GetMonthString( nowDateTime, false );
						nowDateTimeString = GetDateString( nowDateTime, today );
						// 時計の開始
						StartClock( nowDateTime );

						// ランキング検索
						if( today )
						{
							queryRank = new NCMBQuery<NCMBObject> (CLASS_CHALLENGE_RANKING);
							queryRank.WhereEqualTo (FIELD_MONTH, nowDateMonthString );
						}
						else
						{
							NCMBQuery<NCMBObject> queryRankMonth = new NCMBQuery<NCMBObject> (CLASS_CHALLENGE_RANKING);
							queryRankMonth.WhereEqualTo (FIELD_MONTH, nowDateMonthString );
							NCMBQuery<NCMBObject> queryRankMonthBefore = new NCMBQuery<NCMBObject> (CLASS_CHALLENGE_RANKING);
							queryRankMonthBefore.WhereEqualTo (FIELD_MONTH, beforeDateMonthString );
							List<NCMBQuery<NCMBObject>> queryList = new List<NCMBQuery<NCMBObject>>();
							queryList.Add( queryRankMonth );
							queryList.Add( queryRankMonthBefore );
							queryRank = NCMBQuery<NCMBObject>.Or(queryList);
						}
						queryRank.Limit = returnServer.maxRanking;
						// Column selected by day number. Asking for yesterday on the first of a
						// month picks the last day of the previous month, such as 30.
						int days = nowDateTime.Day;
						if( today == false )
						{
							days = nowDateTime.AddDays( -1 ).Day;
						}
						// Rows without a time that day are skipped. The ascending string order
						// puts the fastest time first, and updateDate breaks ties by earliest
						// update.
						queryRank.WhereNotEqualTo( days + FIELD_DAYS, DEFAULT_RECORD );
						queryRank.OrderByAscending( days + FIELD_DAYS );
						queryRank.AddAscendingOrder( "updateDate" );

						// BAN処理
						if( returnServer.banId != string.Empty )
						{
							// Banned creator IDs come from the comma-separated list in
							// returnServer.
							queryRank.WhereNotContainedIn( NiftyNetwork.FIELD_CREATOR_ID, returnServer.banId.Split(',') );
						}

						queryRank.FindAsync((List<NCMBObject> rankList, NCMBException e3) => {
							if (e3 != null) {
								//検索失敗時の処理
								//失敗
								if (callbackGetRank != null)
								{
									returnGetRank.success = false;
									callbackGetRank(returnGetRank);
								}
								accessFlg = false;
								accessDialog.Hide();
							} else {
								//検索成功時の処理
								RankData myRank = GetMyChallengeRankData( nowDateTimeString );

								if( rankList.Count != 0 )
								{
									if (callbackGetRank != null)
									{
										returnGetRank.success = true;
										returnGetRank.count = rankList.Count;
										Debug.Log( "before_count:" + returnGetRank.count );
										// Rounds the row count down to a whole hundred above 99.
										// Example: 150 becomes 100, 99 stays 99, and 730 becomes
										// 500. Only that many entries are filled below.
										if( returnGetRank.count >= 100 && returnGetRank.count < 200 )
										{
											returnGetRank.count = 100;
										}
										else if( returnGetRank.count >= 200 && returnGetRank.count < 300 )
										{
											returnGetRank.count = 200;
										}
										else if( returnGetRank.count >= 300 && returnGetRank.count < 400 )
										{
											returnGetRank.count = 300;
										}
										else if( returnGetRank.count >= 400 && returnGetRank.count < 500 )
										{
											returnGetRank.count = 400;
										}
										else if( returnGetRank.count >= 500 )
										{
											returnGetRank.count = 500;
										}
										Debug.Log( "after_count:" + returnGetRank.count );
										for( int j = 0; j < returnGetRank.count; j++ )
										{
											returnGetRank.rankList[j].Init();
											returnGetRank.rankList[j].index = j;
											returnGetRank.rankList[j].num = j + 1;
											returnGetRank.rankList[j].creatorId = System.Convert.ToString( rankList[j][FIELD_CREATOR_ID] );
											returnGetRank.rankList[j].userName = System.Convert.ToString( rankList[j][FIELD_USER_NAME] );

											returnGetRank.rankList[j].record = System.Convert.ToString( rankList[j][days + FIELD_DAYS] );
											// Ruler data is copied only when the row actually has
											// that column.
											if( rankList[j].CheckIsDataAvailable( FIELD_RULER ) )
											{
												double[] ruler = (double[])((ArrayList)rankList[j][ FIELD_RULER ]).ToArray(typeof( double ));
												for( int i = 0; i < ruler.Length; i++ )
												{
													returnGetRank.rankList[j].rulerNo[i] = (int)ruler[i];
												}
											}
										}
									}

									// No local record for the day: the player is reported unranked
									// with num −1, and no count query runs.
									if( myRank.record == DEFAULT_RECORD )
									{
										if (autoHide)
										{
											accessDialog.Hide();
										}
										if (callbackGetRank != null)
										{
											returnGetRank.success = true;
											returnGetRank.myRank.num = -1;
											returnGetRank.myRank.creatorId = creatorId;
											returnGetRank.myRank.userName = myRank.userName;
											returnGetRank.myRank.record = myRank.record;
											returnGetRank.myRank.rulerNo = myRank.rulerNo;
											callbackGetRank(returnGetRank);
											accessFlg = false;
										}
										Debug.Log( "myRank.record:" + myRank.record );
										accessFlg = false;
										return;
									}


									// 自身は登録されてる？
									bool find = false;
									// If the player appears in the list, the place is the index
									// plus one.
									for( int j = 0; j < returnGetRank.rankList.Length; j++ )
									{
										if( returnGetRank.rankList[j].creatorId == creatorId )
										{
											returnGetRank.myRank.num = j + 1;
											find = true;
											break;
										}
									}
									if( find )
									{
										// 登録されてる
										if (autoHide)
										{
											accessDialog.Hide();
										}
										if (callbackGetRank != null)
										{
											returnGetRank.success = true;
											returnGetRank.myRank.creatorId = creatorId;
											returnGetRank.myRank.userName = myRank.userName;
											returnGetRank.myRank.record = myRank.record;
											callbackGetRank(returnGetRank);
											accessFlg = false;
										}
										accessFlg = false;
										return;
									}

									// 自身の順位を検索
									NCMBQuery<NCMBObject> queryMyRank = new NCMBQuery<NCMBObject> (CLASS_CHALLENGE_RANKING);
									queryMyRank.WhereNotEqualTo( days + FIELD_DAYS, DEFAULT_RECORD );
									queryMyRank.WhereLessThan( days + FIELD_DAYS, myRank.record );
									queryMyRank.WhereEqualTo (FIELD_MONTH, GetMonthString( nowDateTime, today ) );

									// BAN処理
									if( returnServer.banId != string.Empty )
									{
										queryMyRank.WhereNotContainedIn( NiftyNetwork.FIELD_CREATOR_ID, returnServer.banId.Split(',') );
									}

									queryMyRank.CountAsync ((int count ,NCMBException e4) => {
										if (e4 != null) {
											//検索失敗時の処理
											//失敗
											accessFlg = false;
											accessDialog.Hide();
											if (callbackGetRank != null)
											{
												returnGetRank.success = false;
												callbackGetRank(returnGetRank);
											}
										} else {
											if (autoHide)
											{
												accessDialog.Hide();
											}
											if (callbackGetRank != null)
											{
												returnGetRank.success = true;
												returnGetRank.myRank.num = count + 1;
												returnGetRank.myRank.creatorId = creatorId;
												returnGetRank.myRank.userName = myRank.userName;
												returnGetRank.myRank.record = myRank.record;
												returnGetRank.myRank.rulerNo = myRank.rulerNo;
												callbackGetRank(returnGetRank);
												accessFlg = false;
											}
											accessFlg = false;

										}
									});
								}
								else
								{
									if (autoHide)
									{
										accessDialog.Hide();
									}
									if (callbackGetRank != null)
									{
										returnGetRank.success = true;
										returnGetRank.count = rankList.Count;
										returnGetRank.success = true;
										returnGetRank.myRank.creatorId = creatorId;
										returnGetRank.myRank.userName = myRank.userName;
										returnGetRank.myRank.record = myRank.record;
										returnGetRank.myRank.rulerNo = myRank.rulerNo;
										callbackGetRank(returnGetRank);
										accessFlg = false;
									}
									accessFlg = false;
								}
							}
						});
					}
				});
			}
		});
	}

	/**
	* @brief ランキングランキングデータ取得
	* @return なし。
	*/
	private void GetRankAsync(GameSaveData.PlayMode playMode, bool autoHide)
	{
		// Same flow as GetChallengeRankAsync, but on the per-mode table. Times are ranked
		// ascending; endless distances are ranked descending.
		returnGetRank.rankList = new RankData[returnServer.maxRanking];

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				accessFlg = false;
				accessDialog.Hide();
				if (callbackGetRank != null)
				{
					returnGetRank.success = false;
					callbackGetRank(returnGetRank);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						accessFlg = false;
						accessDialog.Hide();
						if (callbackGetRank != null)
						{
							returnGetRank.success = false;
							callbackGetRank(returnGetRank);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						string mode = CLASS_EASY_RANKING;
						switch( playMode )
						{
						case GameSaveData.PlayMode.EASY:
							mode = CLASS_EASY_RANKING;
							break;
						case GameSaveData.PlayMode.NORMAL:
							mode = CLASS_NORMAL_RANKING;
							break;
						case GameSaveData.PlayMode.HARD:
							mode = CLASS_HARD_RANKING;
							break;
						case GameSaveData.PlayMode.ENDLESS:
							mode = CLASS_ENDLESS_RANKING;
							break;
						case GameSaveData.PlayMode.VERY_HARD:
							mode = CLASS_VERY_HARD_RANKING;
							break;
						}
						NCMBQuery<NCMBObject> queryRank = new NCMBQuery<NCMBObject>(mode);
						queryRank.Limit = returnServer.maxRanking;
						// Time modes sort ascending, smallest string first. Endless sorts
						// descending by distance, so the farthest run comes first. Both exclude
						// their "no result" sentinel.
						if( playMode != GameSaveData.PlayMode.ENDLESS )
						{
							queryRank.WhereNotEqualTo( FIELD_RECORD, DEFAULT_RECORD );
							queryRank.OrderByAscending( FIELD_RECORD );
						}
						else
						{
							queryRank.WhereNotEqualTo( FIELD_DISTANCE, DEFAULT_DISTANCE );
							queryRank.OrderByDescending( FIELD_DISTANCE );
						}
						queryRank.AddAscendingOrder( "updateDate" );
						if( returnServer.banId != string.Empty )
						{
							queryRank.WhereNotContainedIn( NiftyNetwork.FIELD_CREATOR_ID, returnServer.banId.Split(',') );
						}
						queryRank.FindAsync ((List<NCMBObject> rankList, NCMBException e3) => {
							if (e3 != null) {
								//検索失敗時の処理
								//失敗
								if (callbackGetRank != null)
								{
									returnGetRank.success = false;
									callbackGetRank(returnGetRank);
								}
								accessFlg = false;
								accessDialog.Hide();
							} else {
								//検索成功時の処理
								RankData myRank;
								// The player's entry comes from PlayerPrefs, by mode or from the
								// endless keys.
								if( playMode != GameSaveData.PlayMode.ENDLESS )
								{
									myRank = GetMyRankData( playMode );
								}
								else
								{
									myRank = GetMyEndlessRankData();
								}

								if( rankList.Count != 0 )
								{
									if (callbackGetRank != null)
									{
										returnGetRank.success = true;
										returnGetRank.count = rankList.Count;
										Debug.Log( "before_count:" + returnGetRank.count );
										// Same hundred-step rounding as the challenge ranking.
										// Example: 250 rows fill 200 entries.
										if( returnGetRank.count >= 100 && returnGetRank.count < 200 )
										{
											returnGetRank.count = 100;
										}
										else if( returnGetRank.count >= 200 && returnGetRank.count < 300 )
										{
											returnGetRank.count = 200;
										}
										else if( returnGetRank.count >= 300 && returnGetRank.count < 400 )
										{
											returnGetRank.count = 300;
										}
										else if( returnGetRank.count >= 400 && returnGetRank.count < 500 )
										{
											returnGetRank.count = 400;
										}
										else if( returnGetRank.count >= 500 )
										{
											returnGetRank.count = 500;
										}
										Debug.Log( "after_count:" + returnGetRank.count );
										for( int i = 0; i < returnGetRank.count; i++ )
										{
											returnGetRank.rankList[i].Init();
											returnGetRank.rankList[i].index = i;
											returnGetRank.rankList[i].num = i + 1;
											returnGetRank.rankList[i].creatorId = System.Convert.ToString( rankList[i][FIELD_CREATOR_ID] );
											returnGetRank.rankList[i].userName = System.Convert.ToString( rankList[i][FIELD_USER_NAME] );

											if( playMode != GameSaveData.PlayMode.ENDLESS )
											{
												returnGetRank.rankList[i].record = System.Convert.ToString( rankList[i][FIELD_RECORD] );
											}
											else
											{
												returnGetRank.rankList[i].distance = System.Convert.ToInt32( rankList[i][FIELD_DISTANCE] );
												double[] ruler = (double[])((ArrayList)rankList[i][ FIELD_RULER ]).ToArray(typeof( double ));
												for( int j = 0; j < ruler.Length; j++ )
												{
													returnGetRank.rankList[i].rulerNo[j] = (int)ruler[j];
												}
											}
										}
									}
									// No local result for the mode, a default time or a zero
									// distance, means the player is reported unranked with num −1.
									if( playMode != GameSaveData.PlayMode.ENDLESS && myRank.record == DEFAULT_RECORD )
									{
										if (autoHide)
										{
											accessDialog.Hide();
										}
										if (callbackGetRank != null)
										{
											returnGetRank.success = true;
											returnGetRank.myRank.num = -1;
											returnGetRank.myRank.creatorId = creatorId;
											returnGetRank.myRank.userName = myRank.userName;
											returnGetRank.myRank.record = myRank.record;
											callbackGetRank(returnGetRank);
											accessFlg = false;
										}
										Debug.Log( "myRank.record:" + myRank.record );
										accessFlg = false;
										return;
									}
									else if( playMode == GameSaveData.PlayMode.ENDLESS && myRank.distance == DEFAULT_DISTANCE )
									{
										if (autoHide)
										{
											accessDialog.Hide();
										}
										if (callbackGetRank != null)
										{
											returnGetRank.success = true;
											returnGetRank.myRank.num = -1;
											returnGetRank.myRank.creatorId = creatorId;
											returnGetRank.myRank.userName = myRank.userName;
											returnGetRank.myRank.distance = myRank.distance;
											returnGetRank.myRank.rulerNo = myRank.rulerNo;
											callbackGetRank(returnGetRank);
											accessFlg = false;
										}
										Debug.Log( "myRank.distance:" + myRank.distance );
										accessFlg = false;
										return;
									}

									// 自身は登録されてる？
									bool find = false;
									for( int i = 0; i < returnGetRank.rankList.Length; i++ )
									{
										if( returnGetRank.rankList[i].creatorId == creatorId )
										{
											returnGetRank.myRank.num = i + 1;
											find = true;
											break;
										}
									}
									if( find )
									{
										// 登録されてる
										if (autoHide)
										{
											accessDialog.Hide();
										}
										if (callbackGetRank != null)
										{
											returnGetRank.success = true;
											returnGetRank.myRank.creatorId = creatorId;
											returnGetRank.myRank.userName = myRank.userName;
											if( playMode != GameSaveData.PlayMode.ENDLESS )
											{
												returnGetRank.myRank.record = myRank.record;
											}
											else
											{
												returnGetRank.myRank.distance = myRank.distance;
												returnGetRank.myRank.rulerNo = myRank.rulerNo;
											}
											callbackGetRank(returnGetRank);
											accessFlg = false;
										}
										accessFlg = false;
										return;
									}

									// 自身の順位を検索
									NCMBQuery<NCMBObject> queryMyRank = new NCMBQuery<NCMBObject>(mode);
									if( playMode != GameSaveData.PlayMode.ENDLESS )
									{
										queryMyRank.WhereNotEqualTo( FIELD_RECORD, DEFAULT_RECORD );
										queryMyRank.WhereLessThan( FIELD_RECORD, myRank.record );
									}
									else
									{
										queryMyRank.WhereNotEqualTo( FIELD_DISTANCE, DEFAULT_DISTANCE );
										queryMyRank.WhereGreaterThan( FIELD_DISTANCE, myRank.distance );
									}

									// BAN処理
									if( returnServer.banId != string.Empty )
									{
										queryMyRank.WhereNotContainedIn( NiftyNetwork.FIELD_CREATOR_ID, returnServer.banId.Split(',') );
									}

									queryMyRank.CountAsync ((int count ,NCMBException e4) => {
										if (e4 != null) {
											//検索失敗時の処理
											//失敗
											accessFlg = false;
											accessDialog.Hide();
											if (callbackGetRank != null)
											{
												returnGetRank.success = false;
												callbackGetRank(returnGetRank);
											}
										} else {
											if (autoHide)
											{
												accessDialog.Hide();
											}
											if (callbackGetRank != null)
											{
												returnGetRank.success = true;
												returnGetRank.myRank.num = count + 1;
												returnGetRank.myRank.creatorId = creatorId;
												returnGetRank.myRank.userName = myRank.userName;
												if( playMode != GameSaveData.PlayMode.ENDLESS )
												{
													returnGetRank.myRank.record = myRank.record;
												}
												else
												{
													returnGetRank.myRank.distance = myRank.distance;
													returnGetRank.myRank.rulerNo = myRank.rulerNo;
												}
												callbackGetRank(returnGetRank);
												accessFlg = false;
											}
											accessFlg = false;

										}
									});
								}
								else
								{
									if (autoHide)
									{
										accessDialog.Hide();
									}
									if (callbackGetRank != null)
									{
										returnGetRank.success = true;
										returnGetRank.count = rankList.Count;
										returnGetRank.success = true;
										returnGetRank.myRank.creatorId = creatorId;
										returnGetRank.myRank.userName = myRank.userName;
										if( playMode != GameSaveData.PlayMode.ENDLESS )
										{
											returnGetRank.myRank.record = myRank.record;
										}
										else
										{
											returnGetRank.myRank.distance = myRank.distance;
											returnGetRank.myRank.rulerNo = myRank.rulerNo;
										}
										callbackGetRank(returnGetRank);
										accessFlg = false;
									}
									accessFlg = false;
								}
							}
						});
					}
				});
			}
		});
	}

	/**
	* @brief 経過時間取得
	* @return なし。
	*/
	private void RetryTimeAsync(bool autoHide)
	{
		// Refreshes the clock only. switchStage compares the server date with
		// nowChallengeStageDay, which holds the date of the last challenge fetch.
		DateTime nowDateTime = new DateTime();
		string nowDateTimeString = "2016/01/01";

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("NowTime");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				if (callbackTime != null)
				{
					returnTime.success = false;
					callbackTime(returnTime);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						if (callbackTime != null)
						{
							returnTime.success = false;
							callbackTime(returnTime);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						//保存成功時の処理
						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						nowDateTimeString = GetDateString( nowDateTime );
						// 時計の開始
						StartClock( nowDateTime );

						accessFlg = false;
						if (autoHide)
						{
							accessDialog.Hide();
						}
						if( callbackTime != null )
						{
							returnTime.success = true;
							if( nowChallengeStageDay == nowDateTimeString )
							{
								returnTime.switchStage = false;
							}
							else
							{
								returnTime.switchStage = true;
							}
							callbackTime(returnTime);
						}
					}
				});
			}
		});
	}

	/**
	* @brief サーバー取得
	* @return なし。
	*/
	private void GetServerAsync(bool autoHide)
	{
		// Reads the first ServerData record and uses its refreshed UpdateDate as server time. It
		// fills returnServer, then may compute yesterday's challenge place before answering.
		DateTime nowDateTime = new DateTime();
		string yesterdayDateTimeString = "2016/01/01";

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>("ServerData");
		query.FindAsync ((List<NCMBObject> objectList, NCMBException e) => {
			if (e != null) {
				//検索失敗時の処理
				//エラー表示
				Debug.Log( "GetServerAsync:" + e );
				if (callbackServer != null)
				{
					returnServer.success = false;
					callbackServer(returnServer);
				}
				accessFlg = false;
				accessDialog.Hide();
			} else {
				//サーバータイム取得
				objectList [0] ["field"] = 0;
				objectList [0].SaveAsync ((NCMBException e2) => {
					if (e2 != null) {
						//保存失敗時の処理
						//エラー表示
						Debug.Log( "GetTimeAsync:" + e2 );
						if (callbackServer != null)
						{
							returnServer.success = false;
							callbackServer(returnServer);
						}
						accessFlg = false;
						accessDialog.Hide();
					} 
					else
					{
						//保存成功時の処理
						if (autoHide)
						{
							accessDialog.Hide();
						}

						// 現時点の日時取得
						nowDateTime = objectList[0].UpdateDate.Value.AddHours( 9 );
						if( debugTimeFlg )
						{
							nowDateTime = nowDateTime.Add( debugTime );
						}
						yesterdayDateTimeString = GetDateString( nowDateTime, false );
						// 時計の開始
						StartClock( nowDateTime );

						// サーバーメッセージ用処理
						if( callbackServer != null )
						{
							returnServer.success = true;
							returnServer.android = System.Convert.ToInt32( objectList[0]["android"] );
							returnServer.ios = System.Convert.ToInt32( objectList[0]["iOS"] );
							// The message holds two parts split on '/': part 0 is shown when the
							// language is not English, part 1 when it is.
							string message = System.Convert.ToString( objectList[0]["message"] );
							string[] messages = message.Split('/');
							if( Define.IsEnglishLanguage() == false )
							{
								returnServer.message = messages[0];
							}
							else
							{
								returnServer.message = messages[1];
							}
							returnServer.state = System.Convert.ToInt32( objectList[0]["status"] );
							returnServer.maxRanking = System.Convert.ToInt32( objectList[0]["maxRanking"] );
							returnServer.yesterdayRankNum = -1;
							returnServer.banId = System.Convert.ToString( objectList[0][NiftyNetwork.BAN_ID] );

							// 昨日ならランキングの報酬を取得しているかチェック
							if( CheckRegisteredChallengeYesterday( nowDateTime ) == false || GetRewardFlg( yesterdayDateTimeString ) == false )
							{
								callbackServer(returnServer);
								accessFlg = false;
								return;
							}

						}

						// 昨日の順位を計算
						DateTime yesterdayDateTime = nowDateTime.AddDays( -1 );
						int day = yesterdayDateTime.Day;
						RankData myRank = GetMyChallengeRankData( GetDateString( nowDateTime, false ) );
						NCMBQuery<NCMBObject> queryRank = new NCMBQuery<NCMBObject>( CLASS_CHALLENGE_RANKING );
						queryRank.WhereNotEqualTo( day + FIELD_DAYS, DEFAULT_RECORD );
						queryRank.WhereLessThan( day + FIELD_DAYS, myRank.record );
						queryRank.WhereEqualTo( FIELD_MONTH, GetMonthString( nowDateTime, false ) );
						queryRank.CountAsync ((int count ,NCMBException e4) => {
							if (e4 != null) {
								//検索失敗時の処理
								//失敗
								if (callbackServer != null)
								{
									returnServer.success = false;
									callbackServer(returnServer);
								}
								accessFlg = false;
								accessDialog.Hide();
							} else {
								if (autoHide)
								{
									accessDialog.Hide();
								}
								if (callbackServer != null)
								{
									returnServer.success = true;
									returnServer.yesterdayRankNum = count + 1;
									callbackServer(returnServer);
									accessFlg = false;
									Debug.Log( "yesterdayRankNum:" + returnServer.yesterdayRankNum );
								}
								accessFlg = false;
							}
						});
					}
				});
			}
		});
	}

	private static string GenerateId(int length)
	{
		const string CharList = "123456789abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ";    // O,o,0 以外の文字

		StringBuilder result = new StringBuilder(length);   // 結果用のStringBuilderを用意

		for (int i = 0; i < length; i++)
		{

			int idx = UnityEngine.Random.Range(0, CharList.Length);
		
			char ch = CharList[idx];

			result.Append(ch);    // 結果を追加
		}

		return result.ToString();
	}

	/// <summary>
	/// Lets callers see whether a request is running before calling a Call* method that would
	/// otherwise be dropped.
	/// </summary>
	public bool GetAccessFlg()
	{
		return accessFlg;
	}

	/**
	* @brief ダイアログを強制非表示する
	* @return なし。
	*/
	public void HideDialog()
	{
		accessDialog.Hide();
	}

	/**
	* @brief ダイアログの位置を変更する
	* @return なし。
	*/
	public void ShiftDialog()
	{
	}

	/// <summary>
	/// Formats year and month. With today set to false, it uses the previous day, so on the first
	/// of a month it returns the previous month.
	/// </summary>
	private string GetMonthString( DateTime dateTime, bool today = true )
	{
		if( today == false )
		{
			dateTime = dateTime.AddDays( -1 );
		}
		return dateTime.ToString("yyyy/MM");
	}

	/// <summary>
	/// Formats as "yyyy/MM/dd". With today set to false, it uses the previous day, which is how
	/// yesterday's dates are built throughout.
	/// </summary>
	private string GetDateString( DateTime dateTime, bool today = true )
	{
		if( today == false )
		{
			dateTime = dateTime.AddDays( -1 );
		}
		return dateTime.ToString("yyyy/MM/dd");
	}

	/**
	* @brief 時計の起動
	* @return なし。。
	*/
	private void StartClock( DateTime nowTime )
	{
		// Every server response restarts the clock from the new timestamp and real time, which
		// removes any drift. It also calls StaminaDamage, so the stamina timer starts or resumes
		// on each server contact.
		startClockFlg = true;
		startClockTime = nowTime;
		clockTime = nowTime;
		startRealTime = Time.realtimeSinceStartup;

		// スタミナ消費
		StaminaDamage();
	}

	/**
	* @brief 時間の取得
	* @return DateTime。。
	*/
	public DateTime GetClock()
	{
		// Returns the default DateTime until a server response has started the clock.
		return clockTime;
	}

	/**
	* @brief チャレンジランキングのランキングデータ保存
	* @return なし。
	*/
	private void SaveMyChallengeRankData( string date, string name, string record )
	{
		// Keys are suffixed with the date string, so each challenge day keeps its own local name
		// and record. Nothing is flushed here.
		PlayerPrefs.SetString( "DEFINE_CHALLENGE_MY_NAME_" + date, name );
		PlayerPrefs.SetString( "DEFINE_CHALLENGE_MY_RECORD_" + date, record );
	}

	/**
	* @brief ランキングのランキングデータ保存
	* @return なし。
	*/
	private void SaveMyRankData( string name, string record, GameSaveData.PlayMode playMode )
	{
		// Keys are suffixed with the numeric play mode.
		PlayerPrefs.SetString( "DEFINE_MY_NAME" + (int)playMode, name );
		PlayerPrefs.SetString( "DEFINE_MY_RECORD" + (int)playMode, record );
	}

	/**
	* @brief エンドレスランキングのランキングデータ保存
	* @return なし。
	*/
	private void SaveMyEndlessRankData( string name, int distance )
	{
		PlayerPrefs.SetString( "DEFINE_ENDLESS_MY_NAME", name );
		PlayerPrefs.SetInt( "DEFINE_ENDLESS_MY_DISTANCE", distance );
	}

	/**
	* @brief チャレンジランキングの自身のランキングデータ取得
	* @return RankData。
	*/
	private RankData GetMyChallengeRankData( string date )
	{
		RankData myRank = new RankData();
		myRank.Init();
		myRank.userName = PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_NAME_" + date );
		// DEFAULT_RECORD is returned when no time was saved, which the ranking code treats as
		// unranked.
		myRank.record = PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_RECORD_" + date, DEFAULT_RECORD );
		return myRank;
	}

	/**
	* @brief ランキングの自身のランキングデータ取得
	* @return RankData。
	*/
	private RankData GetMyRankData( GameSaveData.PlayMode playMode )
	{
		RankData myRank = new RankData();
		myRank.Init();
		myRank.userName = PlayerPrefs.GetString( "DEFINE_MY_NAME" + (int)playMode );
		myRank.record = PlayerPrefs.GetString( "DEFINE_MY_RECORD" + (int)playMode, DEFAULT_RECORD );
		return myRank;
	}

	/**
	* @brief エンドレスランキングの自身のランキングデータ取得
	* @return RankData。
	*/
	private RankData GetMyEndlessRankData()
	{
		RankData myRank = new RankData();
		myRank.Init();
		myRank.userName = PlayerPrefs.GetString( "DEFINE_ENDLESS_MY_NAME" );
		// DEFAULT_DISTANCE is returned when nothing was saved, which GetRankAsync treats as
		// unranked.
		myRank.distance = PlayerPrefs.GetInt( "DEFINE_ENDLESS_MY_DISTANCE", DEFAULT_DISTANCE );
		return myRank;
	}
	/**
	* @brief チャレンジランキングの報酬を受取設定
	* @return なし。
	*/
	public void SetRewardFlg()
	{
		// Marks the reward for the day before the clock's date. GetServerAsync checks this same
		// date to skip the yesterday ranking.
		string dateString = GetDateString( clockTime, false );
		PlayerPrefs.SetInt( "DEFINE_REWARD_" + dateString, 1 );
		PlayerPrefs.Save();
	}

	/**
	* @brief チャレンジランキングの報酬を受取チェック
	* @return bool。
	*/
	private bool GetRewardFlg( string date )
	{
		// Returns true while no reward flag is stored for the date, meaning the reward has not
		// been marked yet.
		bool flg = false;
		if( PlayerPrefs.GetInt( "DEFINE_REWARD_" + date, 0 ) == 0 )
		{
			flg = true;
		}
		return flg;
	}

	/**
	* @brief 指定日のチャレンジにランキング登録されているかチェック
	* @return なし。
	*/
	private void CheckRegisteredChallengeToday( string date )
	{
		// registeredFlg is true when a local record other than the sentinel exists for the date.
		if( PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_RECORD_" + date, DEFAULT_RECORD ) == DEFAULT_RECORD )
		{
			registeredFlg = false;
		}
		else
		{
			registeredFlg = true;
		}
		// Parses the date string back and sets nextDay to 00:00 of the following day, which
		// GetTimeLeft counts toward.
		DateTime dateTime = DateTime.Parse( date );
		nextDay = new DateTime( dateTime.Year, dateTime.Month, dateTime.Day );
		nextDay = nextDay.AddDays( 1 );
	}

	/**
	* @brief 前日のチャレンジにランキング登録されたか
	* @return bool。
	*/
	private bool CheckRegisteredChallengeYesterday( DateTime dateTime )
	{
		bool ret = true;
		// Looks up yesterday's local challenge record relative to the given time, returning false
		// when only the sentinel is stored.
		string date = GetDateString( dateTime, false );
		if( PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_RECORD_" + date, DEFAULT_RECORD ) == DEFAULT_RECORD )
		{
			ret = false;
		}
		return ret;
	}

	/**
	* @brief 現在のランキングにランキング登録されたか
	* @return bool。
	*/
	private bool CheckRegisteredRanking()
	{
		// Challenge mode matches neither branch, so it returns true. For other modes, a stored
		// sentinel gives false.
		bool ret = true;

		if( GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS )
		{
			if( PlayerPrefs.GetInt( "DEFINE_ENDLESS_MY_DISTANCE" + (int)GameSaveData.GetPlayMode(), DEFAULT_DISTANCE ) == DEFAULT_DISTANCE )
			{
				ret = false;
			}
		}
		else 
		if( GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE )
		{
			if( PlayerPrefs.GetString( "DEFINE_MY_RECORD" + (int)GameSaveData.GetPlayMode(), DEFAULT_RECORD ) == DEFAULT_RECORD )
			{
				ret = false;
			}
		}
		return ret;
	}

	/**
	* @brief 現在のチャレンジにランキング登録されたか
	* @return bool。
	*/
	public bool IsRegisteredToday()
	{
		return registeredFlg;
	}

	/**
	* @brief 次のチャレンジステージまでの残り時間
	* @return TimeSpan。
	*/
	public TimeSpan GetTimeLeft()
	{
		// Time until the next challenge day, clamped so it never goes negative. Example: a clock
		// of 23:50 on the current day gives 10 minutes.
		TimeSpan timeLeft = nextDay - clockTime;
		if( timeLeft < new TimeSpan() )
		{
			timeLeft = new TimeSpan();
		}
		return timeLeft;
	}

	/**
	* @brief 現在のチャレンジのベスト記録か
	* @return bool。
	*/
	public bool isChallengeBestScore( string score )
	{
		bool ret = false;

		// No stored record counts as a new best. Otherwise a smaller string wins: "01:02.50" beats
		// "01:03.00". An equal time returns false.
		string recordString = PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_RECORD_" + nowChallengeStageDay, DEFAULT_RECORD );
		if( recordString == DEFAULT_RECORD )
		{
			return true;
		}

		if( score.CompareTo( recordString ) < 0 )
		{
			ret = true;
		}
		return ret;
	}

	/**
	* @brief 現在のチャレンジのベスト記録を設定
	* @return なし。
	*/
	public void SetNowChallengeRecord(string _record )
	{
		// The date comes from PlayerPrefs rather than the field, so the record goes to the last
		// fetched challenge day even in a new session. Nothing is flushed here.
		PlayerPrefs.SetString( "DEFINE_CHALLENGE_MY_RECORD_" + PlayerPrefs.GetString( NOW_CHALLENGE_STAGE_DAY, "2016/01/01" ), _record );
	}

	/**
	* @brief 現在のチャレンジのベスト記録を取得
	* @return string。
	*/
	public string GetNowChallengeRecord()
	{
		return PlayerPrefs.GetString( "DEFINE_CHALLENGE_MY_RECORD_" + PlayerPrefs.GetString( NOW_CHALLENGE_STAGE_DAY, "2016/01/01" ), DEFAULT_RECORD );
	}

	/**
	* @brief チャレンジ回復
	* @return 回復数。
	*/
	public int StaminaHeal()
	{
		// Returns 0 until StaminaDamage has started the timer.
		if( startHealFlg == false )
		{
			return 0;
		}
		int heartHeal = 0;

		// 日付が異なる場合、最大状態にして回復開始時間も更新
		string lastDate = PlayerPrefs.GetString( DEFINE_CHALLENGE_PLAY_DAY, new DateTime().ToString() );
		if( lastDate != GetDateString( clockTime, true ) )
		{
			PlayerPrefs.SetString( DEFINE_CHALLENGE_PLAY_DAY, GetDateString( clockTime, true ) );
			heartHeal = GameSaveData.CHALLENGE_HEART_MAX;
			return heartHeal;
		}

		// Points are whole ten-minute steps since startHealTime. Example: 25 minutes gives 2. A
		// clock earlier than the start gives 0.
		TimeSpan timeSpan = clockTime - startHealTime;
		double totalSeconds = timeSpan.TotalSeconds / healTimeSpan.TotalSeconds;
		heartHeal = (int)totalSeconds;
		if( heartHeal < 0 )
		{
			heartHeal = 0;
		}
		return heartHeal;
	}

	/**
	* @brief チャレンジ回復済み時の処理
	* @return なし。
	*/
	public void StaminaHealed( int heal, bool maxFlg )
	{
		if( startHealFlg == false )
		{
			return;
		}
		// Moves the start forward by exactly the points granted, keeping any partial progress.
		// Example: start 12:00, heal 2 at 12:25, new start 12:20 with 5 minutes kept.
		startHealTime = startHealTime.AddSeconds( healTimeSpan.TotalSeconds * heal );
		// At the maximum, the timer stops and the stored start is reset to the default string, so
		// the next StaminaDamage starts afresh from the current clock.
		if( maxFlg )
		{
			startHealFlg = false;
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME, new DateTime().ToString() );
		}
		else
		{
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME, startHealTime.ToString() );
		}
	}

	/**
	* @brief スタミナ消費
	* @return なし。
	*/
	public void StaminaDamage()
	{
		// A stored default string means no timer is running, so regeneration starts from the
		// current clock. Otherwise the saved start is parsed back, so progress survives restarts.
		// Values are written with ToString and read with Parse.
		startHealFlg = true;
		if( PlayerPrefs.GetString( DEFINE_START_HEAL_TIME, new DateTime().ToString() ) == new DateTime().ToString() )
		{
			startHealTime = clockTime;
			PlayerPrefs.SetString( DEFINE_START_HEAL_TIME, startHealTime.ToString() );
		}
		else
		{
			startHealTime = DateTime.Parse( PlayerPrefs.GetString( DEFINE_START_HEAL_TIME, new DateTime().ToString() ) );
		}
	}

	/**
	* @brief ダイアログ表示
	* @return なし。
	*/
	public void ShowAccessDialog( bool _flg, bool _shift = false )
	{
		// Sets accessFlg directly as well as the dialog, so callers can block or release the Call*
		// methods. The dialog is shifted before it is shown when requested.
		accessFlg = _flg;
		if( _flg )
		{
			if( _shift )
			{
				accessDialog.Shift();
			}
			accessDialog.Show();
		}
		else
		{
			accessDialog.Hide();
		}
	}

	/**
	* @brief ユーザーID取得
	* @return string。
	*/
	public string GetUserId()
	{
		// Returns the creator ID that identifies this player's ranking rows.
		return creatorId;
	}
}
