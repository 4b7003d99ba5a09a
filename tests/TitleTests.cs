/*
 * Launches the game and steps through the title screen's features with scripted Game.Run lines,
 * checking on-screen text, save data and the lines services leave in Game.Log. Game.Start begins a
 * fresh launch, while Game.Start(false) relaunches keeping saved state. That lets tests check what
 * persists across launches: the first-launch points, the user name and the sound setting.
 */
using UnityEngine;
using Xunit;

// タイトルの仕事: 打った行で起動からたどる
public class TitleTests
{
	/// <summary>
	/// Log line whose count tells how often server data arrived.
	/// </summary>
	const string RECEIVED = "サーバーデータを受信しました";

	static int Count(string _text, string _part)
	{
		// Counts non-overlapping occurrences by the length lost when all are removed: a part of 4
		// characters found three times shrinks the text by 12, and 12 / 4 gives 3.
		return (_text.Length - _text.Replace(_part, "").Length) / _part.Length;
	}

	[Fact]
	public void FirstLaunchGivesPointsOnceAndOpensRulers()
	{
		Game.Start();
		Assert.Contains("bgm_TITLE", Game.Run("screen"));
		// 2000 points plus rulers 0, 12 and 13 are the first-launch grant.
		Assert.Equal(2000, GameSaveData.GetRulerPoint());
		Assert.True(GameSaveData.IsRulerUnlock(0) && GameSaveData.IsRulerUnlock(12) && GameSaveData.IsRulerUnlock(13));
		Assert.False(GameSaveData.IsRulerUnlock(1));
		Assert.Contains("voice_0_TITLE_CALL", Game.Run("wait 6", "screen"));
		Assert.Contains(RECEIVED, Game.Log.ToString());

		// The relaunch keeps saved data, so an unchanged 2000 shows the grant is given only once.
		Game.Start(false);
		Game.Run("wait 6");
		Assert.Equal(2000, GameSaveData.GetRulerPoint());
	}

	[Fact]
	public void TheOpeningIsSkippedEndedByATapReplayedAndEndsByItself()
	{
		Game.Start();
		Assert.Contains("オープニング 3/3", Game.Run("screen"));
		// Two skip taps are needed to leave the opening.
		Game.Run("tap ClickSkipButton", "tap ClickSkipButton", "wait 1");
		Assert.DoesNotContain("オープニング", Game.Run("screen"));

		Game.Run("tap ClickOpeningButton", "wait 1");
		Assert.Contains("オープニング 1/3", Game.Run("screen"));
		Game.Run("tap ClickScreen", "wait 1");
		Assert.DoesNotContain("オープニング", Game.Run("screen"));

		Game.Run("tap ClickOpeningButton", "wait 8");
		Assert.DoesNotContain("オープニング", Game.Run("screen"));
		// The receipt must appear exactly three times over this test, not merely once.
		Assert.Equal(3, Count(Game.Log.ToString(), RECEIVED));
	}

	[Fact]
	public void TheNameEntryRefusesEmptyAndBadNamesAndKeepsAGoodOne()
	{
		Game.Start();
		Assert.Contains("名前を入力してください", Game.Run("tap ClickStartButton", "screen"));
		Assert.Contains("dialog: 文字を入力", Game.Run("tap ClickOkButton", "screen"));
		// A banned word gets the same refusal as empty input; whitespace-only input gets its own
		// message.
		Assert.Contains("dialog: 文字を入力", Game.Run("dialog 0", "wait 1", "type 死ね", "tap ClickOkButton", "screen"));
		Assert.Contains("dialog: 空白文字以外を", Game.Run("dialog 0", "wait 1", "type   ", "tap ClickOkButton", "screen"));
		// Refused entries leave the saved name empty.
		Assert.Equal("", GameSaveData.GetUserName());

		Game.Run("dialog 0", "wait 1", "type たろう", "tap ClickOkButton", "wait 1");
		Assert.Equal("たろう", GameSaveData.GetUserName());
		Assert.Contains("ヘルプ 1/8", Game.Run("screen"));

		// 名前は一度だけ：アプリを終えて起動し直しても変えられない
		Game.Run("quit");
		Game.Start(false);
		Assert.Equal("たろう", GameSaveData.GetUserName());
		// After the relaunch, the name-change button no longer opens name entry.
		Assert.DoesNotContain("名前を入力してください", Game.Run("tap ClickNameChangeButton", "screen"));
	}

	[Fact]
	public void HelpPagesTurnToTheLastAndTheFirstStartAndChallengeGoOnAfterTheirHelp()
	{
		Game.Start();
		Assert.Contains("ヘルプ 1/8", Game.Run("tap ClickHelpButton", "screen"));
		// Seven taps move from page 1 to page 8, and the eighth closes help.
		Assert.Contains("ヘルプ 8/8", Game.Run("tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "screen"));
		Assert.DoesNotContain("ヘルプ", Game.Run("tap ClickHelp", "screen"));

		Assert.Contains("名前を入力してください", Game.Run("tap ClickChallengeButton", "screen"));
		// Choosing challenge without a name asks for one first; help then opens at page 4, and
		// closing it leaves challenge as the play mode.
		Assert.Contains("ヘルプ 4/8", Game.Run("type たろう", "tap ClickOkButton", "wait 1", "screen"));
		Game.Run("tap ClickHelp");
		Assert.Equal(GameSaveData.PlayMode.CHALLENGE, GameSaveData.GetPlayMode());

		Game.Start();
		GameSaveData.SetUserName("たろう");
		// With a name already set, start shows help from page 1, and going past page 3 leads into
		// mode select.
		Assert.Contains("ヘルプ 1/8", Game.Run("tap ClickStartButton", "screen"));
		Assert.Contains("ヘルプ 3/8", Game.Run("tap ClickHelp", "tap ClickHelp", "screen"));
		Assert.Contains("[Scene_ModeSelect]", Game.Run("tap ClickHelp", "wait 1", "screen"));
	}

	[Fact]
	public void TheMusicLoopsAndTheSoundSwitchTurnsItOffAndOnAndSurvivesARestart()
	{
		Game.Start();
		// After a long wait the title music is still listed, so it keeps playing.
		Assert.Contains("bgm_TITLE", Game.Run("wait 125", "screen"));
		Assert.DoesNotContain("bgm_TITLE", Game.Run("tap ClickSoundButton", "screen"));
		// The relaunch keeps the sound off, and GetSeFlg follows the same switch.
		Game.Start(false);
		Assert.DoesNotContain("bgm_TITLE", Game.Run("screen"));
		Assert.False(SingletonCustom<AudioManager>.Instance.GetSeFlg());
		Assert.Contains("bgm_TITLE", Game.Run("tap ClickSoundButton", "screen"));
		Assert.True(SingletonCustom<AudioManager>.Instance.GetSeFlg());
	}

	[Fact]
	public void TheSchoolSeriesOpensEachStorePageAndReturnsToTheTitle()
	{
		Game.Start();
		Game.Run("tap ClickSchoolSeriesButton", "wait 1", "tap ClickDropEraserBtn", "tap ClickGolfOnDeskBtn", "tap ClickRulerBattleBtnc", "tap ClickChalkDashDxBtn", "tap ClickTableTennisOnDeskBtn");
		string log = Game.Log.ToString();
		// Each store page is matched by its app id followed by the language suffix.
		foreach (string app in new[] { "droperaser", "golfondesk", "rulerbattle", "chalkdashdx", "tabletennisondesk" })
		{
			Assert.Contains(app + "&hl=jp", log);
		}
		Assert.Contains("[Scene_Title]", Game.Run("tap ClickReturnBtn", "wait 1", "screen"));
	}

	[Fact]
	public void AppShareAndDebugButtonsReachTheirServicesAndSaveData()
	{
		Game.Start();
		Game.Run("wait 6", "tap ClickAppButton", "tap ClickShareButton", "tap ClickLineButton", "tap ClickTwitterButton", "key Escape");
		string log = Game.Log.ToString();
		Assert.Contains("OpenURL: https://play.google.com/store/apps/dev", log);
		Assert.Contains("OpenURL: http://line.naver.jp/R/msg/text/", log);
		Assert.Contains("PostTwitter", log);
		Assert.Contains("[Bead] show480AD", log);

		Game.Run("tap DebugAddPointButton", "dialog 0");
		// Starting from the first-launch 2000, the add-points debug button leaves 12000.
		Assert.Equal(12000, GameSaveData.GetRulerPoint());
		Game.Run("tap DebugEraserUnLockButton", "dialog 0");
		Assert.True(GameSaveData.IsRulerUnlock(18));
		Game.Run("tap DebugEraserLockButton", "dialog 0");
		// The lock button relocks even ruler 0 from the first-launch grant.
		Assert.False(GameSaveData.IsRulerUnlock(0) || GameSaveData.IsRulerUnlock(18));
	}
}
