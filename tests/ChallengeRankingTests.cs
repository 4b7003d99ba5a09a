/*
 * Tests the challenge entry gate, hearts, ranking uploads, the ranking screens, yesterday's rank
 * reward and the handling of failed replies by typing command lines into the game and reading rows
 * back from NCMBServer. Each test first calls Start, which reboots the game with fresh save data,
 * sets the player's name and fixes the server clock, so no state carries over from an earlier
 * test. Rows and Edit read and change server classes through NCMBQuery and NCMBObject, and both
 * pump Host.Run so that the async callbacks finish before the next step. Run returns only the log
 * text written by the lines it runs, so asserts see just that stretch of output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NCMB;
using RulerFlick;
using UnityEngine;
using Xunit;

// チャレンジとランキング（NCMB の代わりのサーバーを相手に）
public class ChallengeRankingTests
{
	// サーバーのクラスの行（管理画面で見るように）
	static List<NCMBObject> Rows(string _class)
	{
		// list stays null unless the FindAsync callback runs during the 0.1 seconds that Host.Run
		// pumps next, so callers index into whatever the server answered in that window.
		List<NCMBObject> list = null;
		new NCMBQuery<NCMBObject>(_class).FindAsync((rows, e) => list = rows);
		Host.Run(0.1f);
		return list;
	}

	// サーバーの管理者が行を書き換える
	static void Edit(NCMBObject _row, string _key, object _value)
	{
		// SaveAsync writes the changed row back to the server, and Host.Run lets that save
		// complete before the client reads ServerData again.
		_row[_key] = _value;
		_row.SaveAsync();
		Host.Run(0.1f);
	}

	// 打った行を実行し、その間に出た物（コマンドの出力とログ）を返す
	static string Run(params string[] _lines)
	{
		// Takes the log length before the lines run so that Substring returns only what they
		// added. For example, if the log held 120 characters and the lines wrote 30 more, only
		// those 30 are returned.
		int start = Game.Log.ToString().Length;
		Game.Run(_lines);
		return Game.Log.ToString().Substring(start);
	}

	/// <summary>
	/// True only when the scene is current and no fade is in progress, so a scene that is still
	/// fading in does not count as reached.
	/// </summary>
	static bool In(SceneManager.SCENE_TYPE _scene) => SingletonCustom<SceneManager>.Instance.CheckNowScene(_scene) && !SingletonCustom<SceneManager>.Instance.GetFadeFlg();

	// 名前は済ませ、サーバーの時刻を 12:00（日本時間）にして起動する
	static void Start()
	{
		Game.Start();
		GameSaveData.SetUserName("たろう");
		// 03:00 UTC is 12:00 in Japan (UTC+9). That makes the challenge day 2024/05/01 and leaves
		// about twelve hours until midnight, which the remaining-time check below relies on.
		NCMBServer.Now = new DateTime(2024, 5, 1, 3, 0, 0, DateTimeKind.Utc);
	}

	[Fact]
	public void ChallengeEntryPassesTheServerGateAndPlaysTheDaysStage()
	{
		Start();
		NCMBObject server = Rows("ServerData")[0];
		Edit(server, "android", 3);
		// Skips the opening and waits for the title to settle before the challenge button is
		// tapped.
		Game.Run("tap ClickSkipButton", "wait 2");
		Assert.Contains("アップデート", Game.Run("tap ClickChallengeButton", "tap ClickHelp", "screen"));
		Assert.Contains("OpenURL: market://", Run("dialog 0"));

		// 止めている間は入れない（タイトルへ戻るたびにサーバーデータを読み直す）
		Edit(server, "android", 2);
		// Status 2 blocks entry. The dialog shows the part of the message before "/", so
		// "メンテナンス中/Maintenance" appears as "メンテナンス中", and OK returns to the title.
		Edit(server, "status", 2);
		Edit(server, "message", "メンテナンス中/Maintenance");
		// Going to the school series and back makes the title read ServerData again. Without this
		// round trip, the edits above would not reach the client.
		Game.Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 2");
		Assert.Contains("dialog: メンテナンス中 [0:btn_ok]", Game.Run("tap ClickChallengeButton", "screen"));
		Game.Run("dialog 0", "wait 2");
		Assert.True(In(SceneManager.SCENE_TYPE.TITLE));

		// お知らせは OK で先へ。その日のステージはサーバーの ChallengeStage から
		Edit(server, "status", 1);
		Edit(server, "message", "お知らせ/News");
		// The stageData on the first ChallengeStage row decides which stages are played. It is
		// checked below as the client's saved challenge stage data.
		Edit(Rows("ChallengeStage")[0], "stageData", new[] { 5, 7 });
		Game.Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 2");
		Assert.Contains("dialog: お知らせ [0:btn_ok]", Game.Run("tap ClickChallengeButton", "screen"));
		string screen = Game.Run("dialog 0", "wait 30", "screen");
		Assert.True(In(SceneManager.SCENE_TYPE.MAIN));
		Assert.Equal(new[] { 5, 7 }, GameSaveData.GetChallengeStageData());
		// The limit is midnight Japan time, reached from 12:00. After the scene waits, the shown
		// remainder is 11 hours and either 58 or 59 minutes, so the regex accepts both.
		Assert.Matches("ChallengeLimitTimeText: 残り時間 11時間5[89]分", screen);
		// 無い先の１０日分はクライアントが作る
		Assert.Equal(Enumerable.Range(2, 10).Select(d => $"2024/05/{d:D2}"), Rows("ChallengeStage").Skip(1).Select(r => (string)r["date"]));
	}

	// 名前・初回ヘルプを済ませてチャレンジのメインまで
	static void ToChallenge()
	{
		// Marks the first-time challenge help as already seen, so the challenge button goes
		// straight into the stage.
		PlayerPrefs.SetInt("PREF_STARTING_CHALLENGE", 1);
		Game.Run("tap ClickSkipButton", "wait 2", "tap ClickChallengeButton", "wait 30");
		Assert.True(In(SceneManager.SCENE_TYPE.MAIN));
	}

	[Fact]
	public void HeartsPayForRetriesAndComeBackWithServerTime()
	{
		Start();
		ToChallenge();
		// 机から落ちて続きを断るとリザルト：残りのハートが並び、そのリトライでも一つ使う
		Game.Run("contact Ruler_0(Clone) GoalCheck", "wait 2", "dialog 1", "wait 2");
		// Wire.Get reads the private mHeart array. The sprites drawn white are the ones the
		// asserts count as remaining hearts.
		tk2dSpriteController[] hearts = (tk2dSpriteController[])Wire.Get(GameObject.Find("ResultHeartList").GetComponent<HeartListManager>(), "mHeart");
		Assert.Equal(5, hearts.Count(h => h.SpriteColor == Color.white));
		Game.Run("tap ClickRetryButton");
		// Tapping retry takes one heart at once, both from the heart list on screen and from the
		// save data, going from 5 to 4.
		Assert.Equal((4, 4), (hearts.Count(h => h.SpriteColor == Color.white), GameSaveData.GetHeartNum()));
		Assert.Contains("ロード", Run("wait 4"));
		// Four more retries take the count through 3, 2, 1 and 0. Each retry still loads the stage
		// ("ロード" in the output) and spends one heart.
		for (int i = 3; i >= 0; i--)
		{
			Assert.Contains("ロード", Run("tap ClickRetryButton", "wait 4"));
			Assert.Equal(i, GameSaveData.GetHeartNum());
		}
		// 無ければやり直せない
		Assert.Contains("ハートが足りません", Game.Run("tap ClickRetryButton", "screen"));
		Assert.DoesNotContain("ロード", Run("dialog 1", "wait 4"));
		Assert.Equal(0, GameSaveData.GetHeartNum());

		// 回復の起点からサーバーの時計で１０分たつと一つ（タイトルへ戻るとサーバーの時刻を読み、そこから時計が進む）
		DateTime healStart = DateTime.Parse(PlayerPrefs.GetString(NiftyNetwork.DEFINE_START_HEAL_TIME)).AddHours(-9);
		// 9.5 minutes after the heal start is just short of the 10 minutes per heart, so the title
		// still reads 0. Thirty more seconds of running clock pass the mark and give 1.
		NCMBServer.Now = healStart.AddMinutes(9.5);
		Game.Run("tap ClickMenuButton", "tap ClickTitleButton", "wait 3");
		Assert.True(In(SceneManager.SCENE_TYPE.TITLE));
		Assert.Equal(0, GameSaveData.GetHeartNum());
		Game.Run("wait 30");
		Assert.Equal(1, GameSaveData.GetHeartNum());

		// サーバーの日が変わると全部
		NCMBServer.Now = NCMBServer.Now.AddDays(1);
		Game.Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 3");
		Assert.Equal(GameSaveData.CHALLENGE_HEART_MAX, GameSaveData.GetHeartNum());
	}

	// 弾いてゴールの机に止まり、リザルトまで（その間の出力を返す）
	// タイムは実時間の時計で計るので、弾いてからゴールまで少し待つ（どのタイムも 00:00.01 より遅い）
	static string Clear()
	{
		// Flicks straight up the screen. The goal contact then stops the ruler on the goal desk,
		// and the 4-second wait covers the result and any rank upload.
		string log = Run("drag 320 500 320 300");
		System.Threading.Thread.Sleep(30);
		return log + Run("contact Ruler_0(Clone) StageGoal", "wait 4");
	}
	/// <summary>
	/// The time that Scene_Main shows, in the same mm:ss.ff text that the ranking rows store.
	/// </summary>
	static string NowTime => Boot.ActiveScene().GetComponent<Scene_Main>().GetNowTime();
	/// <summary>
	/// Log line written when a rank is uploaded. The tests check for its presence or absence to
	/// tell whether anything was sent.
	/// </summary>
	const string SENT = "ランクを送信しました";

	[Fact]
	public void PlayedRecordsGoToTheirRankingClassesAndAWorseOneIsNotSent()
	{
		Start();
		// Marks the main help as seen, so Easy goes straight into the stage.
		PlayerPrefs.SetInt("PREF_STARTING_MAIN", 1);
		Game.Run("tap ClickSkipButton", "wait 2", "tap ClickStartButton", "wait 1", "tap ClickEasyButton", "wait 30");
		Assert.Contains(SENT, Clear());
		string time = NowTime;
		// Single throws unless exactly one row exists, so this also checks that the clear was not
		// uploaded twice.
		NCMBObject easy = Rows("EasyRanking").Single();
		Assert.Equal(("たろう", time, NiftyNetwork.Instance.GetUserId()), ((string)easy["userName"], (string)easy["record"], (string)easy["creatorId"]));
		Assert.Empty(Rows("HardRanking"));

		// ベストより遅いクリアは送らない
		GameSaveData.SetBestTime(GameSaveData.PlayMode.EASY, 0.0);
		// After four seconds the result opens a dialog. dialog 0 closes it, and retry restarts
		// Easy.
		Game.Run("wait 4", "dialog 0", "tap ClickRetryButton", "wait 30");
		Assert.DoesNotContain(SENT, Clear());
		Assert.Equal(time, Rows("EasyRanking").Single()["record"]);

		// エンドレスは距離
		Game.Run("tap ClickModeSelectButton", "wait 2", "tap ClickEndlessButton", "wait 40", "tap ClickStartButton", "wait 30",
			"drag 320 500 320 200", "wait 6", "contact Ruler_0(Clone) GoalCheck", "wait 2", "dialog 1", "wait 2");
		Assert.Equal((double)GameSaveData.GetEndlessMaxScore(), Rows("EndlessRanking").Single()["distance"]);

		// チャレンジはその月の行のその日の欄にタイム
		PlayerPrefs.SetInt("PREF_STARTING_CHALLENGE", 1);
		Game.Run("tap ClickTitleButton", "wait 3", "tap ClickChallengeButton", "wait 30");
		Assert.Contains(SENT, Clear());
		time = NowTime;
		NCMBObject challenge = Rows("ChallengeRanking").Single();
		// One row per month. Today's column "1days" holds the time, and the other days hold
		// "00:00.00", the no-record mark.
		Assert.Equal(("2024/05", time, "00:00.00"), ((string)challenge["month"], (string)challenge["1days"], (string)challenge["2days"]));
		// その日のベストより速ければ同じ行を書き換え、遅ければ送らない（"00:00.00" は記録なしの印。タイムは実時間の時計で計る）
		const string BEST = "DEFINE_CHALLENGE_MY_RECORD_2024/05/01";
		// 59:59.99 is slower than any real clear, so the new time is sent and overwrites "1days"
		// in the same single row.
		PlayerPrefs.SetString(BEST, "59:59.99");
		Game.Run("tap ClickRetryButton", "wait 30");
		Assert.Contains(SENT, Clear());
		Assert.Equal(time = NowTime, Rows("ChallengeRanking").Single()["1days"]);
		// 00:00.01 is faster than any real clear, so nothing is sent, and "1days" keeps the
		// previous time.
		PlayerPrefs.SetString(BEST, "00:00.01");
		Game.Run("tap ClickRetryButton", "wait 30");
		Assert.DoesNotContain(SENT, Clear());
		Assert.Equal(time, Rows("ChallengeRanking").Single()["1days"]);
	}

	// ほかのプレイヤーの記録（サーバーに既にある行）
	static void Player(string _class, string _name, string _key, object _value, string _month = null)
	{
		// Builds a row like one the client would upload. creatorId "id-" plus the name tells
		// players apart, and _key/_value is written last, so it replaces the default for a day
		// column.
		NCMBObject row = new NCMBObject(_class);
		row["creatorId"] = "id-" + _name;
		row["userName"] = _name;
		row["ruler"] = new[] { 1, 2 };
		if (_month != null)
		{
			// チャレンジはクライアントが登録する時と同じく、月の毎日の欄がある
			row["month"] = _month;
			// Fills "1days" through "31days" with the no-record mark, so a row for ゆい on day 1 has
			// 30 empty days.
			for (int day = 1; day <= 31; day++) row[day + "days"] = "00:00.00";
		}
		row[_key] = _value;
		row.SaveAsync();
		Host.Run(0.1f);
	}

	[Fact]
	public void RankingsListEachModeInOrderWithTheOwnRank()
	{
		Start();
		// The local clear will land between ゆい (00:00.01) and はな (50:00.00), which gives it rank 2
		// of the four Easy rows.
		Player("EasyRanking", "ゆい", "record", "00:00.01");
		Player("EasyRanking", "はな", "record", "50:00.00");
		Player("EasyRanking", "あかり", "record", "59:00.00");
		Player("EndlessRanking", "ほのか", "distance", 900);
		Player("EndlessRanking", "しずく", "distance", 2500);
		// ゆい is on today, 2024/05/01. はな is on 2024/04/30, the previous day, so each row appears
		// on only one of the two challenge lists.
		Player("ChallengeRanking", "ゆい", "1days", "00:20.00", "2024/05");
		Player("ChallengeRanking", "はな", "30days", "00:35.00", "2024/04");
		// 2.11 seconds is expected on the title ranking as "00:02.11".
		GameSaveData.SetBestTime(GameSaveData.PlayMode.HARD, 2.11);

		// クリアしたリザルトからそのモードのランキングへ行き、リザルトへ戻る
		PlayerPrefs.SetInt("PREF_STARTING_MAIN", 1);
		Game.Run("tap ClickSkipButton", "wait 2", "tap ClickStartButton", "wait 1", "tap ClickEasyButton", "wait 30");
		Clear();
		string time = NowTime;
		string easy = Run("wait 4", "dialog 0", "tap ClickRankingButton", "wait 3", "screen");
		// (?s) lets "." cross lines. The regex demands MyRank 2 and the order ゆい, たろう, はな, あかり,
		// with Rank 4 shown before あかり.
		Assert.Matches("(?s)Title: はなランキング.*MyRank: 2.*ゆい.*00:00.01.*たろう.*" + time + ".*はな.*Rank: 4.*あかり", easy);
		Game.Run("tap ClickBackButton", "wait 3");
		Assert.True(In(SceneManager.SCENE_TYPE.MAIN));

		// タイトルから：モードごとの自分のベスト（リザルトと同じ）、エンドレスは距離の長い順、チャレンジは今回と前回
		string top = Run("tap ClickTitleButton", "wait 3", "tap ClickRankingButton", "wait 2", "screen");
		Assert.Contains("easyTimeText: " + time, top);
		Assert.Contains("hardTimeText: 00:02.11", top);
		// The player has no endless score, so it shows "未登録". Rows are sorted longest first: 2500
		// cm before 900 cm.
		Assert.Matches("(?s)ほのかランキング.*mScore: 未登録.*しずく.*2500 cm.*ほのか.*900 cm", Run("tap ClickEndlessButton", "wait 1", "screen"));
		Game.Run("tap ClickBackButton", "wait 2");
		string today = Run("tap ClickChallengeButton", "wait 1", "screen");
		Assert.Matches("(?s)今回のチャレンジ.*ゆい.*00:20.00", today);
		Assert.DoesNotContain("はな", today);
		// The change button switches to the previous challenge, which lists only the 2024/04/30
		// row.
		string yesterday = Run("tap ClickChangeButton", "wait 3", "screen");
		Assert.Matches("(?s)前回のチャレンジ.*はな.*00:35.00", yesterday);
		Assert.DoesNotContain("ゆい", yesterday);

		// The privacy policy button logs an OpenURL with the server's https page.
		Assert.Contains("OpenURL: https://mb.api.cloud.nifty.com/", Run("tap ClickPrivacyPolicyButton"));
	}

	[Fact]
	public void YesterdaysChallengeRankWithinTheBorderPaysOnceOnTheTitle()
	{
		Start();
		// A May time of 00:00.01 beats any real clear, so the local player ends the day second.
		// The April row on the same day number does not count.
		Player("ChallengeRanking", "ゆい", "1days", "00:00.01", "2024/05");
		Player("ChallengeRanking", "はな", "1days", "00:00.01", "2024/04");	// 先月の同じ日は数えない
		ToChallenge();
		Clear();
		// The wait lets the clear upload before going to the title, and the points are read
		// afterwards as the base for the reward.
		Game.Run("wait 4", "tap ClickTitleButton", "wait 3");
		int points = GameSaveData.GetRulerPoint();

		// 次の日、タイトルがサーバーデータを読むと昨日の順位（２位）で報酬
		NCMBServer.Now = NCMBServer.Now.AddDays(1);
		string title = Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 3", "screen");
		Assert.Contains("yesterdayRankNum:2", title);
		Assert.Contains("300Pゲット！", title);
		Assert.Equal(points + GameSaveData.RANKING_REWARD_POINT, GameSaveData.GetRulerPoint());

		// 一度だけ
		Assert.DoesNotContain("Pゲット", Run("dialog 0", "tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 3", "screen"));
		Assert.Equal(points + GameSaveData.RANKING_REWARD_POINT, GameSaveData.GetRulerPoint());
	}

	// 通信中の表示も操作の鍵も残っていない
	static void Unlocked()
	{
		// Checks that nothing blocks input: the access flag is clear, the AccessDialog's private
		// circle object is hidden and no dialog is open.
		Assert.False(NiftyNetwork.Instance.GetAccessFlg());
		Assert.False(((GameObject)Wire.Get(UnityEngine.Object.FindObjectsOfType<AccessDialog>()[0], "circle")).activeSelf);
		Assert.False(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
	}

	[Fact]
	public void AFailedReplyOffersRetryOrCancelAndLeavesNothingLocked()
	{
		Start();
		// Retry text on the title. The ranking screen's version at RANK_RETRY ends with a
		// half-width "?", which is why there are two constants.
		const string RETRY = "通信に失敗しました / 再送信しますか？ [0:btn_yes] [1:btn_no]";
		// With Fail set, every reply fails, so the ServerData read after the opening offers a
		// retry, and retrying (dialog 0) fails again.
		NCMBServer.Fail = true;
		Assert.Contains(RETRY, Run("wait 6", "screen"));		// オープニングの後でサーバーデータを読む
		Assert.Contains(RETRY, Run("dialog 0", "wait 1", "screen"));
		NCMBServer.Fail = false;
		// Once Fail is cleared, the same retry succeeds and logs that the server data was
		// received.
		Assert.Contains("サーバーデータを受信しました", Run("dialog 0", "wait 1"));
		Unlocked();

		// 昨日の報酬の確認の途中で切れる（ServerData の読みと保存には答える）→ いいえで閉じても押せる
		PlayerPrefs.SetString("DEFINE_CHALLENGE_MY_RECORD_2024/04/30", "00:40.00");
		// FailAfter 2 lets two requests through and then fails, so the failure hits the rank
		// check. Fail is then cleared by hand, and "no" (dialog 1) cancels.
		NCMBServer.FailAfter = 2;
		Assert.Contains(RETRY, Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickReturnBtn", "wait 3", "screen"));
		NCMBServer.Fail = false;
		Game.Run("dialog 1", "wait 1");
		Unlocked();

		// ランキングの取得の途中で切れる（時刻の保存で、再送信して順位の検索で）
		Game.Run("tap ClickRankingButton", "wait 3");
		Assert.True(In(SceneManager.SCENE_TYPE.RANKING));
		const string RANK_RETRY = "通信に失敗しました / 再送信しますか? [0:btn_yes] [1:btn_no]";
		// FailAfter 1 fails the time save. After that, FailAfter 2 lets the resent save and one
		// more request through, so the rank search fails.
		NCMBServer.FailAfter = 1;
		Assert.Contains(RANK_RETRY, Run("tap ClickEasyButton", "wait 1", "screen"));
		NCMBServer.Fail = false;
		NCMBServer.FailAfter = 2;
		Assert.Contains(RANK_RETRY, Run("dialog 0", "wait 1", "screen"));
		NCMBServer.Fail = false;
		Game.Run("dialog 1", "wait 1");
		Unlocked();

		// 答えを待たない呼び出し（コールバックなし）も、終われば鍵を残さない
		NiftyNetwork.Instance.CallServer();
		Game.Run("wait 1");
		Unlocked();
		NiftyNetwork.Instance.CallRetryTime();
		Game.Run("wait 1");
		Unlocked();
		// The title can still be reached after all the failures and cancellations.
		Game.Run("tap ClickTitleButton", "wait 3");
		Assert.True(In(SceneManager.SCENE_TYPE.TITLE));
	}
}
