/*
 * Drives the main game from the title through mode select to play, then checks stage building, the
 * start direction, flick physics, course clear and loss, the endless run, the result, pause and
 * save, and the desk gimmicks. ToMain reboots with a name and the help already done, then
 * AwaitMain steps through message and ruler-select scenes until main is active without a fade.
 * AwaitTurn waits until the player can flick. Expected physics values are computed from the same
 * camera conversions that World performs.
 */
using System;
using System.Linq;
using RulerFlick;
using UnityEngine;
using Xunit;

// ゲーム本編: タイトル → モード選択 → メイン（ステージ・フリック・ゴール・エンドレス・リザルト・ポーズ・ギミック）
public class MainGameTests
{
	/// <summary>
	/// The name given to the spawned ruler. It is used as the first argument of contact commands.
	/// </summary>
	const string RULER = "Ruler_0(Clone)";
	static PlayerManager Player => SingletonCustom<PlayerManager>.Instance;
	static MainObjectRuler Ruler => Player.GetRuler(0);
	static Scene_Main Main => Boot.ActiveScene().GetComponent<Scene_Main>();
	static string Screen => Boot.ScreenText();
	static bool Shown(string _name) => GameObject.Find(_name) != null;

	// 名前と初回ヘルプは済ませて、オープニングを飛ばし、タイトルからモードを選び（メッセージは送り、エンドレスは定規選択でスタート）メインが出るまで
	static void ToMain(string _modeButton)
	{
		Game.Start();
		GameSaveData.SetUserName("Taro");
		PlayerPrefs.SetInt("PREF_STARTING_MAIN", 1);
		Game.Run("tap ClickSkipButton", "wait 1", "tap ClickStartButton", "wait 1", "tap " + _modeButton);
		AwaitMain();
	}

	static void AwaitMain()
	{
		// Runs at most 80 steps. On mode select it advances the message, on ruler select it taps
		// start, and otherwise it waits 0.1 seconds. It stops once main is active and not fading,
		// and the assert fails if 80 steps were not enough.
		for (int i = 0; i < 80 && !(Boot.ActiveScene()?.name == "Scene_Main(Clone)" && !SingletonCustom<SceneManager>.Instance.GetFadeFlg()); i++)
		{
			string scene = Boot.ActiveScene()?.name;
			Game.Run(scene == "Scene_ModeSelect(Clone)" ? "tap ClickNextMessageButton" : scene == "Scene_RulerSelect(Clone)" ? "tap ClickStartButton" : "wait 0.1");
		}
		Assert.Equal("Scene_Main(Clone)", Boot.ActiveScene().name);
	}

	// 手番が来るまで
	static void AwaitTurn()
	{
		// Waits at most 60 × 0.1 seconds, which is 6 seconds, for the game to start and the ruler
		// to stand by.
		for (int i = 0; i < 60 && !(Player.GetGameStartFlg() && Player.IsEraserStandBy()); i++) Game.Run("wait 0.1");
		Assert.True(Player.IsEraserStandBy());
	}

	// 画面のピクセルからメインカメラの世界座標（TouchManager と同じ）
	static Vector3 World(float _x, float _y)
	{
		// Converts through the main camera, as TouchManager does. z is zeroed so that drag vectors
		// compare in the same plane.
		Vector3 w = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(new Vector3(_x, _y, 0f));
		w.z = 0f;
		return w;
	}

	//=====================================================================
	// 1. ステージはプレハブから並び、スタート演出が順に再生されて手番が来る
	//=====================================================================
	[Fact]
	public void TheStageIsBuiltFromItsPrefabsAndTheStartDirectionHandsThePlayerTheTurn()
	{
		ToMain("ClickNormalButton");

		// Sorting by z puts the stage groups in course order. Normal builds three groups.
		ChallengeStageObject[] stages = UnityEngine.Object.FindObjectsOfType<ChallengeStageObject>().OrderBy(s => s.transform.position.z).ToArray();
		Assert.Equal(new[] { "StageGroupNormal_0(Clone)", "StageGroupNormal_1(Clone)", "StageGroupNormal_2(Clone)" }, stages.Select(s => s.name));
		for (int i = 1; i < stages.Length; i++)
			Assert.Equal(stages[i - 1].GetEndAnchor().position.z + 2f, stages[i].GetStartAnchor().position.z, 3);
		Assert.Equal("Ruler_1(Clone)", Ruler.name);
		Assert.Equal(Vector3.zero, Ruler.transform.localPosition);
		Assert.Equal("2185", GameObject.Find("nowDistanceNum").GetComponent<TextMesh>().text);

		// 演出の前は手番なし、スタートの文字は 0 から大きくなって消え、その後で手番・吹き出し・声
		Transform start = GameObject.Find("startSprite").transform;
		// Before the direction plays, the start sprite has scale 0 and the turn is -1, meaning no
		// one has the turn.
		Assert.Equal(0f, start.localScale.x);
		Assert.Equal(-1, Player.GetNowTurn());
		float max = 0f;
		// Samples the sprite's scale every 0.1 seconds for up to 6 seconds. Throughout, the turn
		// must stay -1 until standby is reached.
		for (int i = 0; i < 60 && !Player.IsEraserStandBy(); i++)
		{
			Game.Run("wait 0.1");
			max = Mathf.Max(max, start.localScale.x);
			Assert.True(Player.IsEraserStandBy() || Player.GetNowTurn() == -1);
		}
		// The sprite grew to at least full size and then shrank back to 0 before the turn was
		// handed over.
		Assert.True(max >= 1f);
		Assert.Equal(0f, start.localScale.x, 2);
		Assert.Equal(0, Player.GetNowTurn());
		Assert.True(Player.GetGameStartFlg());
		Game.Run("wait 1");
		Assert.Contains("Message: はやくね！", Screen);
		Assert.Contains("voice_1_START", Screen);
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 2. フリック：ドラッグから速さと回転、短すぎは取り消し、制限時間で止まる、距離と時間の表示、手のヘルプ、戻しの技とペン
	//=====================================================================
	[Fact]
	public void AFlickGivesTheRulerTheDragsVelocityAndSpinUntilTheShotsTimeLimit()
	{
		ToMain("ClickEasyButton");
		AwaitTurn();
		Assert.Contains("voice_0_START", Game.Run("wait 1", "screen"));
		Ruler.rigidbody.drag = Ruler.rigidbody.angularDrag = 0f;	// 摩擦のない机：弾いた速さがそのまま残る

		// 触らずにいると手のヘルプ
		Assert.False(Shown("handSprite"));
		// Six idle seconds bring up the hand help.
		Game.Run("wait 6");
		Assert.True(Shown("handSprite"));

		// 短すぎるドラッグは取り消し
		Game.Run("drag 320 500 320 470");
		Assert.Equal(Vector3.zero, Ruler.rigidbody.velocity);
		Assert.True(Player.IsEraserStandBy());

		// 引いた長さの二乗（最大 300）で前へ、定規と指の位置の外積で回転
		Vector3 first = World(320, 500), now = World(320, 300);
		float length = Mathf.Min((now - first).magnitude, 300f);
		Vector3 rulerOnScreen = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(Main.m3DCamera.WorldToScreenPoint(Ruler.transform.position));
		float rot = RulerStatusManager.GetRulerStatus(0).mRot;
		float spin = Mathf.Clamp(-CalcManager.Vec2Cross((first - now).normalized, (rulerOnScreen - now).normalized) * rot, -rot, rot);
		Game.Run("drag 320 500 320 300");
		Assert.Equal(0f, Ruler.rigidbody.velocity.x, 3);
		Assert.Equal(length * length * 0.00045f, Ruler.rigidbody.velocity.z, 3);
		Assert.Equal(spin, Ruler.rigidbody.angularVelocity.y, 3);
		// A spin of zero would mean the ruler lay on the drag line, so a non-zero spin shows the
		// cross product was used.
		Assert.NotEqual(0f, spin);
		Assert.True(Shown("Pen_0(Clone)"));
		Assert.False(Shown("handSprite"));

		// 動いて、距離と時間が出て、制限時間（5 秒）で止まって次の手番
		float z = Ruler.transform.position.z;
		Game.Run("wait 1");
		Assert.True(Ruler.transform.position.z > z + 1f);
		// The shown distance is 960 minus the ruler's z × 10, truncated. For example, z = 5.2
		// gives 908.
		Assert.Contains("nowDistanceNum: " + (960 - (int)(Ruler.transform.position.z * 10)), Screen);
		Assert.Matches(@"NowTimeText: \d\d:\d\d\.\d\d", Screen);
		// Together with the second above, this reaches the shot's 5-second limit, so the ruler
		// stops and the next turn starts.
		Game.Run("wait 4");
		Assert.Equal(Vector3.zero, Ruler.rigidbody.velocity);
		Assert.True(Player.IsEraserStandBy());
		Assert.False(Shown("Pen_0(Clone)"));

		// 机の端で二本指：上へ跳ねて戻る技、ペンの演出と技の音
		Game.Run("contact " + RULER + " ReturnCheck", "drag 320 500 320 300 2");
		Assert.Equal(new Vector3(0f, 10f, 4f), Ruler.rigidbody.velocity);
		Game.Run("wait 0.4");
		Assert.Contains("se_RULER_SKILL", Screen);
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 3. 時間のコース：ゴールで止まればクリア（モードごとのベスト・報酬の定規）、机から落ちればゲームオーバー、リトライとモード選択
	//=====================================================================
	[Fact]
	public void ACourseIsClearedAtTheGoalAndLostWhenTheRulerDropsOffTheDesk()
	{
		ToMain("ClickEasyButton");
		AwaitTurn();
		// A Normal best of 30 is set so the test can show that an Easy clear leaves other modes'
		// bests alone.
		GameSaveData.SetBestTime(GameSaveData.PlayMode.NORMAL, 30.0);
		Game.Run("drag 320 500 320 300", "contact " + RULER + " StageGoal", "wait 4");
		Assert.True(Player.IsGoal());
		Assert.True(Main.mResultObject.gameObject.activeSelf);
		double best = GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY);
		// The fresh default is above 3599 seconds, so a value below it means the clear stored a
		// time.
		Assert.True(best < 3599);
		Assert.Equal(30.0, GameSaveData.GetBestTime(GameSaveData.PlayMode.NORMAL));
		// An Easy clear unlocks ruler 14 but not ruler 15.
		Assert.True(GameSaveData.IsRulerUnlock(14));
		Assert.False(GameSaveData.IsRulerUnlock(15));

		// もう一度：机の端から落ちる → 続きの動画は無いので「いいえ」でリザルト
		Game.Run("wait 4", "dialog 0", "tap ClickRetryButton");
		AwaitMain();
		AwaitTurn();
		Assert.False(Main.mResultObject.gameObject.activeSelf);
		Game.Run("wait 3");
		Assert.DoesNotContain("Message:", Screen);
		Game.Run("drag 320 500 320 300", "contact " + RULER + " GoalCheck", "wait 1");
		Assert.True(Ruler.IsDrop());
		Assert.Contains("Message:", Screen);	// 落ちた時の吹き出し
		Game.Run("wait 1");
		// After a drop the game offers a continue by watching a video. dialog 1 declines it, and
		// the result opens without a goal.
		Assert.Contains("dialog: 動画を見て / コンティニュー / しますか？", Screen);
		Game.Run("dialog 1", "wait 2");
		Assert.False(Player.IsGoal());
		Assert.True(Main.mResultObject.gameObject.activeSelf);
		// A lost run leaves the Easy best untouched.
		Assert.Equal(best, GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY));
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 4. エンドレス：距離のスコア、3000・5000 で定規、10000 の演出、床と机が先へ、最高記録の線、スコアからポイント
	//=====================================================================
	[Fact]
	public void TheEndlessRunScoresTheDistanceOpensRulersAndKeepsTheStageGoing()
	{
		ToMain("ClickEndlessButton");
		GameSaveData.SetEndlessMaxScore(1500);
		int points = GameSaveData.GetRulerPoint();
		AwaitTurn();
		Assert.Equal("距離", GameObject.Find("distanceText").GetComponent<TextMesh>().text);
		Ruler.rigidbody.drag = 0f;	// 摩擦のない机（一回で遠くまで）
		FloorManager floor = SingletonCustom<FloorManager>.Instance;
		int[] opened = new int[2];
		for (int i = 0; i < 5; i++)
		{
			Game.Run("drag 320 500 320 200", "wait 6");
			// The score is z × 10, truncated, the same scale as the distance readout.
			Assert.Equal((int)(Ruler.transform.position.z * 10), GameSaveData.GetEndlessNowScore());
			if (i == 0) Assert.True(Shown("LineAnchor"));	// 最高記録 1500 の線
			// Each value is the score at the first turn after the unlock. Since one flick covers a
			// lot of ground, the check allows 3000 to 5000 for ruler 17 and 5000 to 7000 for ruler
			// 18.
			if (GameSaveData.IsRulerUnlock(17) && opened[0] == 0) opened[0] = GameSaveData.GetEndlessNowScore();
			if (GameSaveData.IsRulerUnlock(18) && opened[1] == 0) opened[1] = GameSaveData.GetEndlessNowScore();
			// After each flick, a floor piece and a stage group must already lie ahead of the
			// ruler.
			Assert.True(Mathf.Max(floor.GetFloorPos(0).z, floor.GetFloorPos(1).z) > Ruler.transform.position.z);
			Assert.Contains(UnityEngine.Object.FindObjectsOfType<ChallengeStageObject>(), st => st.GetStartAnchor().position.z > Ruler.transform.position.z);
		}
		Assert.InRange(opened[0], 3000, 5000);
		Assert.InRange(opened[1], 5000, 7000);
		// Past 10000 the effect is still hidden, because with no drag the ruler has not stopped.
		Assert.True(GameSaveData.GetEndlessNowScore() >= 10000);
		Assert.False(Shown("endlessClearObject"));

		// 10000 を越えて止まると演出（摩擦を戻して止まるまで）
		Ruler.rigidbody.drag = 2f;
		Game.Run("drag 320 500 320 200", "wait 4.5");
		Assert.True(Shown("endlessClearObject"));
		int score = GameSaveData.GetEndlessNowScore();

		// 落ちて終わり：記録とポイント
		Game.Run("contact " + RULER + " GoalCheck", "wait 2", "dialog 1", "wait 2");
		Assert.Equal(score, GameSaveData.GetEndlessMaxScore());
		// Points add score / 10 with integer division. For example, a score of 10437 adds 1043.
		Assert.Equal(points + score / 10, GameSaveData.GetRulerPoint());
		Assert.Contains("endlessNowScoreText: " + score, Screen);
		Assert.Contains("getPointText: " + score / 10 + "P 獲得！", Screen);
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 5. リザルト：タイム・ベスト・新記録・定規獲得ダイアログ、Twitter で共有、タイトルへ（リトライは 3.、ランキングは ChallengeRankingTests）
	//=====================================================================
	[Fact]
	public void TheResultShowsTheTimesTheRecordAndTheNewRulerAndItsButtonsGoWhereTheySay()
	{
		ToMain("ClickEasyButton");
		AwaitTurn();
		Game.Run("drag 320 500 320 300", "contact " + RULER + " StageGoal", "wait 3");
		string time = Main.GetNowTime();
		Assert.Matches(@"^\d\d:\d\d\.\d\d$", time);
		Assert.Contains("nowTimeText: " + time, Screen);
		// The best time in milliseconds, formatted, must equal the shown time. For example, 3.456
		// seconds gives 3456 ms and "00:03.45", because ff truncates to hundredths.
		Assert.Equal(TimeSpan.FromMilliseconds(Math.Round(GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY) * 1000)).ToString(@"mm\:ss\.ff"), time);
		Assert.Contains("bestTimeText: " + time, Screen);
		Assert.True(Main.IsNewRecord());
		Assert.True(Shown("newRecordSprite"));
		Assert.DoesNotContain("endlessNowScoreText", Screen);
		Game.Run("wait 4");
		// Four seconds after the result, the Easy-clear dialog announces the new ruler.
		Assert.Contains("dialog: 初級モードクリア！ /  / メタル定規を / ゲット！", Screen);

		// The share button calls an Android Java post class, which shows up as an AndroidJava line
		// in the log.
		Game.Run("dialog 0", "tap ClickTwitterButton");
		Assert.Contains("AndroidJava: com.posttwitter.PostTwitter.Post", Game.Log.ToString());

		Game.Run("tap ClickTitleButton", "wait 2");
		Assert.Equal("Scene_Title(Clone)", Boot.ActiveScene().name);
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 6. ポーズ：アプリを離れると開く、再開・ヘルプ・音・タイトル、中断して保存し、タイトルのスタートから続きを同じ時間で
	//=====================================================================
	[Fact]
	public void ThePauseMenuSavesAndTheSavedGameContinuesWhereAndWhenItStopped()
	{
		ToMain("ClickEasyButton");
		AwaitTurn();
		// One flick plus the 5-second limit, then waiting for the next turn, so the saved position
		// is after a completed shot.
		Game.Run("drag 320 500 320 300", "wait 5");
		AwaitTurn();
		Vector3 pos = Ruler.transform.position;
		PauseMenuManager menu = Main.mMenuObject;

		Game.Run("tap ClickMenuButton");
		// The menu opens and pauses the game at GAME level. Resuming must clear both.
		Assert.True(menu.gameObject.activeSelf && StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		Assert.False(menu.mHelpObject.activeSelf);
		Game.Run("tap ClickHelpButton");
		Assert.True(menu.mHelpObject.activeSelf);
		// Closing help and then muting turns SE off and drops the main BGM from the screen.
		// Tapping sound again brings the BGM back.
		Game.Run("tap ClickCloseHelp", "tap ClickSoundButton");
		Assert.False(menu.mHelpObject.activeSelf);
		Assert.False(AudioManager.Instance.GetSeFlg());
		Assert.DoesNotContain("bgm_MAIN_00", Screen);
		Game.Run("tap ClickSoundButton");
		Assert.Contains("bgm_MAIN_00", Screen);
		Game.Run("tap ClickResumeButton");
		Assert.False(menu.gameObject.activeSelf || StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		// "leave" has the app lose focus, which opens the menu. Escape closes it again.
		Game.Run("leave");
		Assert.True(menu.gameObject.activeSelf);
		Game.Run("key Escape");
		Assert.False(menu.gameObject.activeSelf);

		// 中断して保存 → 1 秒 13 まで遊んだ所として、タイトルのスタートから続きへ
		Game.Run("key Escape", "tap ClickSaveButton", "dialog 0", "wait 2");
		Assert.Equal("Scene_Title(Clone)", Boot.ActiveScene().name);
		Assert.True(GameSaveData.GetContinueFlg());
		// Sets the saved play time to 1.13 seconds, so continuing must show 00:01.13.
		GameSaveData.SetSaveNowTime(1.13);
		Game.Run("tap ClickStartButton");
		Assert.Contains("dialog: 続きから / プレイしますか？", Screen);
		Game.Run("dialog 0");
		AwaitMain();
		AwaitTurn();
		// Continuing restores the ruler position and rebuilds the three Easy groups, then clears
		// the continue flag.
		Assert.Equal(pos, Ruler.transform.position);
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<ChallengeStageObject>().Count(st => st.name.StartsWith("StageGroupEasy_")));
		Assert.Contains("NowTimeText: 00:01.13", Screen);
		Assert.False(GameSaveData.GetContinueFlg());

		// もう一度中断しても同じ時間（一日ずれない）、続きからゴールするとベストは表示と同じタイム
		Game.Run("key Escape", "tap ClickSaveButton", "dialog 0", "wait 2");
		// Saving again right after resuming keeps exactly 1.13 seconds.
		Assert.Equal(1.13, GameSaveData.GetSaveNowTime());
		Game.Run("tap ClickStartButton", "dialog 0");
		AwaitMain();
		AwaitTurn();
		Game.Run("drag 320 500 320 300", "contact " + RULER + " StageGoal", "wait 3");
		// After continuing to the goal, the Easy best matches the shown time in the same mm:ss.ff
		// format.
		Assert.Equal(Main.GetNowTime(), TimeSpan.FromMilliseconds(Math.Round(GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY) * 1000)).ToString(@"mm\:ss\.ff"));
		Game.Run("tap ClickTitleButton", "wait 2");
		Assert.Equal("Scene_Title(Clone)", Boot.ActiveScene().name);
		Assert.False(GameSaveData.GetContinueFlg());
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	//=====================================================================
	// 7. 机の仕掛け：戦車・回る物・消しゴムバトル・触れて動く物と落ちる物・机の横の飾りと落書き・ゴールの女の子の目パチと花火
	//=====================================================================
	[Fact]
	public void TheStageGimmicksRun()
	{
		ToMain("ClickEasyButton");
		AwaitTurn();
		Vector3 at(string _name) => GameObject.Find(_name).transform.localPosition;
		Quaternion turn(string _name) => GameObject.Find(_name).transform.rotation;
		Quaternion rotator = turn("Rotator"), bar = turn("RotBar");
		Vector3 eraser0 = at("Eraser_0"), eraser1 = at("Eraser_1");
		// The tank starts at z 12. After the flick and wait it must have moved toward lower z.
		Assert.Equal(12f, at("Tank_0").z);

		// 氷の机で、制限時間（5 秒）で消しゴムバトルの机に止まると、弾き合いが始まる
		Ruler.rigidbody.drag = 0f;
		// A 120-pixel flick on a frictionless desk. Nine seconds cover the 5-second shot limit and
		// give the eraser battle time to start.
		Game.Run("drag 320 500 320 380", "wait 9");
		Assert.True(at("Tank_0").z < 12f);
		Assert.NotEqual(rotator, turn("Rotator"));
		Assert.NotEqual(bar, turn("RotBar"));
		Assert.True(at("Eraser_0") != eraser0 || at("Eraser_1") != eraser1);

		// 一気に最後の机まで
		AwaitTurn();
		Game.Run("drag 320 500 320 300", "wait 2");

		// Positions are recorded first, because contact with TargetPack should push one object
		// along x and drop the other in y.
		Vector3 push = at("PushObject"), fall = at("FallObject");
		Game.Run("contact ObjectAction TargetPack", "contact ObjectFall TargetPack", "wait 3");
		Assert.True(at("PushObject").x > push.x);
		Assert.True(at("FallObject").y < fall.y);

		foreach (ChallengeStageObject stage in UnityEngine.Object.FindObjectsOfType<ChallengeStageObject>())
		{
			Transform side = stage.transform.Find("DeskSide");
			int shown = 0;
			// Each stage shows exactly one child of DeskSide.
			foreach (Transform t in side) if (t.gameObject.activeSelf) shown++;
			Assert.Equal(1, shown);
			float angle = stage.transform.Find("Rakugaki").localEulerAngles.y;
			// The goal stage keeps its scribble at angle 0, and every other stage's scribble is
			// turned by a non-zero angle.
			if (stage.transform.Find("Goal") != null) Assert.Equal(0f, angle);	// 角度を固定した落書き
			else Assert.NotEqual(0f, angle);
		}

		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<FireworksExploEffect>());
		bool blinked = false;
		// Up to 400 × 0.1 seconds, which is 40 seconds, to catch the closed-eye sprite at least
		// once.
		for (int i = 0; i < 400 && !blinked; i++)	// 3 秒ごとに 7 割の見込みで目パチ
		{
			Game.Run("wait 0.1");
			blinked = Shown("eyeClose");
		}
		Assert.True(blinked);

		// ポイントのカットインは続けて出しても、それぞれ消える
		SingletonCustom<CutInManager>.Instance.ShowCutIn();
		Game.Run("wait 0.5");
		SingletonCustom<CutInManager>.Instance.ShowCutIn();
		Game.Run("wait 4");
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<PointAddDialog>());
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}
}
