/*
 * Tests mode select and ruler select. ToModeSelect reboots, types a name and reads the three help
 * pages, and each test then works from mode select. Scenes count as reached only once their fade
 * ends, and message counts come from the "  Message: " lines in the screen dump.
 */
using System.Text.RegularExpressions;
using RulerFlick;
using UnityEngine;
using Xunit;

// モード選択（女の子とのメッセージ）と定規選択
public class SelectTests
{
	static bool Now(SceneManager.SCENE_TYPE _scene) => SingletonCustom<SceneManager>.Instance.CheckNowScene(_scene) && !SingletonCustom<SceneManager>.Instance.GetFadeFlg();

	/// <summary>
	/// The two leading spaces match only message lines in the screen dump, so other text containing
	/// "Message" is not counted.
	/// </summary>
	static int Messages(string _screen) => Regex.Matches(_screen, "  Message: ").Count;

	// タイトルで名前を打ち、初回ヘルプ（3ページ）を読んでモード選択へ
	static void ToModeSelect()
	{
		Game.Start();
		// Typing the name and tapping OK opens the first-time help. Three taps page through it,
		// and mode select opens.
		Game.Run("tap ClickStartButton", "type たろう", "tap ClickOkButton", "wait 1", "tap ClickHelp", "tap ClickHelp", "tap ClickHelp", "wait 1");
		Assert.True(Now(SceneManager.SCENE_TYPE.MODE_SELECT));
	}

	[Theory]
	[InlineData("ClickHardButton", GameSaveData.PlayMode.HARD, "あのぉ、分度器 / かしてください", SceneManager.SCENE_TYPE.MAIN)]
	[InlineData("ClickEndlessButton", GameSaveData.PlayMode.ENDLESS, "ねえ定規かして", SceneManager.SCENE_TYPE.RULER_SELECT)]
	public void AModeIsSavedItsMessagesComeOneByOneThenItsSceneOpens(string _button, GameSaveData.PlayMode _mode, string _first, SceneManager.SCENE_TYPE _next)
	{
		ToModeSelect();
		string first = Game.Run("tap " + _button, "wait 1", "screen");
		Assert.Equal(_mode, GameSaveData.GetPlayMode());
		// The trailing "\n" makes the whole first message match, not just its beginning.
		Assert.Contains("  Message: " + _first + "\n", first);
		Assert.Equal(1, Messages(first));
		Assert.Equal(2, Messages(Game.Run("tap ClickNextMessageButton", "screen")));

		// Tapping Easy while the messages run does not replace the saved mode. The chosen mode's
		// scene opens: Hard leads to main, Endless to ruler select.
		Game.Run("tap ClickEasyButton", "wait 60");
		Assert.Equal(_mode, GameSaveData.GetPlayMode());
		Assert.True(Now(_next));
	}

	[Fact]
	public void ModeSelectReturnsToTheTitleByItsButtonAndByEscape()
	{
		ToModeSelect();
		Game.Run("tap ClickReturnButton", "wait 1", "tap ClickStartButton", "wait 1");
		Assert.True(Now(SceneManager.SCENE_TYPE.MODE_SELECT));
		Game.Run("key Escape", "wait 1");
		Assert.True(Now(SceneManager.SCENE_TYPE.TITLE));
	}

	// 定規選択：一覧はめくると近いページへ寄り、枠を押すと選ぶ・買う・開け方を出す
	[Fact]
	public void TheRulerListScrollsSelectsBuysAndTellsHowRulersAreWon()
	{
		ToModeSelect();
		Game.Run("tap ClickEndlessButton", "wait 60");
		Assert.True(Now(SceneManager.SCENE_TYPE.RULER_SELECT));
		ScrollManager list = Object.FindObjectsOfType<ScrollManager>()[0];

		// A 40-pixel swipe snaps back to page 0. A 300-pixel swipe snaps to anchor 1 at x -750.
		Game.Run("drag 500 350 460 350", "wait 2");
		Assert.Equal(0f, list.mScrollObj.transform.localPosition.x, 1);
		Game.Run("drag 500 350 200 350", "wait 2");
		Assert.Equal(1, list.GetNowAnchorNo());
		Assert.Equal(-750f, list.mScrollObj.transform.localPosition.x, 1);

		// めくった後に触れた枠を選ぶ。開いている定規（コラボ）を選ぶとストアへ
		Game.Run("tap ClickPuckFrame 13", "tap ClickClusterBattleButton", "tap ClickPuckFrame 14", "tap ClickClusterBattleButton");
		Assert.Equal(13, RulerStatusManager.GetUseRulerNo());
		Assert.Contains("jp.co.dravito.lormerio.droperaser", Game.Log.ToString());
		Assert.Contains("jp.co.dravito.lormerio.clusterbattleofficial", Game.Log.ToString());

		// 勝ち取る定規は二度目に開け方を出す
		Assert.Contains("「はな」をクリアすると", Game.Run("tap ClickPuckFrame 15", "tap ClickPuckFrame 15", "screen"));
		Assert.Contains("「ほのか」で / 5000cmまで到達すると", Game.Run("dialog 0", "tap ClickPuckFrame 19", "tap ClickPuckFrame 19", "screen"));

		// 足りない（2500P）と買えず、足りる（500P）と開いてポイントが減る
		int point = GameSaveData.GetRulerPoint();
		// Frame numbers run one above ruler numbers. Frame 9 is ruler 8 at 2500P, which cannot be
		// bought here. Frame 2 is ruler 1 at 500P, which unlocks, is selected and takes 500 off
		// the points.
		Assert.Contains("ポイントが足りません", Game.Run("dialog 0", "tap ClickPuckFrame 9", "tap ClickPuckFrame 9", "screen"));
		Assert.False(GameSaveData.IsRulerUnlock(8));
		Assert.Contains("500Pで / 開放しますか？", Game.Run("dialog 1", "tap ClickPuckFrame 2", "tap ClickPuckFrame 2", "screen"));
		Game.Run("dialog 0");
		Assert.True(GameSaveData.IsRulerUnlock(1));
		Assert.Equal(point - 500, GameSaveData.GetRulerPoint());
		Assert.Equal(1, RulerStatusManager.GetUseRulerNo());
		Assert.Contains("pointText: " + (point - 500), Game.Run("screen"));

		Scene_RulerSelect select = Object.FindObjectsOfType<Scene_RulerSelect>()[0];
		// The help button shows the help object, and one tap on its page closes it.
		Game.Run("tap ClickHelpButton");
		Assert.True(select.mHelpObj.activeSelf);
		Game.Run("tap ClickHelp", "wait 1");
		Assert.False(select.mHelpObj.activeSelf);

		// Return goes back to mode select. Endless then leads through ruler select, whose start
		// button opens main.
		Game.Run("tap ClickReturnButton", "wait 1");
		Assert.True(Now(SceneManager.SCENE_TYPE.MODE_SELECT));
		Game.Run("tap ClickEndlessButton", "wait 60", "tap ClickStartButton", "wait 2");
		Assert.True(Now(SceneManager.SCENE_TYPE.MAIN));
	}
}
