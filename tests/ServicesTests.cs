/*
 * Drives the game through scripted Game.Run steps such as taps, waits, dialog answers and screen
 * dumps. It checks the outcome through save data, singleton managers and the shared Game.Log text.
 * Named and ToScene put a fresh game at the title with a user name set, then walk it to a chosen
 * scene, so each test builds on the state Game.Start leaves. Outside calls to stores, sharing and
 * ad plugins are verified only by the lines they write to Game.Log. The video test asserts that no
 * video ad is ready and follows each button's fallback dialog instead.
 */
using System;
using System.IO;
using RulerFlick;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 広告・ポイント・共有・レビュー・スクショ・課金・ランキング・デバッグ画面・Android の広告プラグイン
public class ServicesTests
{
	// 名前と初回ヘルプは済ませてタイトルへ
	static void Named()
	{
		// Game.Start resets the game, so the name and the main-start pref must be set after it to
		// skip name entry and the first help.
		Game.Start();
		GameSaveData.SetUserName("Taro");
		PlayerPrefs.SetInt("PREF_STARTING_MAIN", 1);
	}

	// タイトルからモードを選んでその画面（エンドレスなら定規選択）まで進める
	static void ToScene(string _modeButton, SceneManager.SCENE_TYPE _scene)
	{
		Game.Run("tap ClickStartButton", "wait 1", "tap " + _modeButton);
		// Polls one second at a time for at most 60 steps until the scene is current; on timeout
		// the loop just ends and the caller's later asserts are what fail.
		for (int i = 0; i < 60 && !SingletonCustom<SceneManager>.Instance.CheckNowScene(_scene); i++) Game.Run("wait 1");
		// Two more seconds let the new scene finish its entry before the caller taps anything.
		Game.Run("wait 2");
	}

	/// <summary>
	/// Shortcut used by several tests: a named player in endless mode, stopped on the ruler
	/// selection screen.
	/// </summary>
	static void ToRulerSelect()
	{
		Named();
		ToScene("ClickEndlessButton", SceneManager.SCENE_TYPE.RULER_SELECT);
	}

	[Fact]
	public void NoVideoAdIsEverReadySoEachVideoButtonTakesItsOwnNoVideoPath()
	{
		ToRulerSelect();
		// Points are read before any dialog, so the equality check further down proves that none
		// of the no-video paths credited points.
		int points = GameSaveData.GetRulerPoint();
		Assert.False(AdManager.Instance.IsCanPlayVideAd());

		// 定規選択のポイント獲得ボタン → はい
		Assert.Contains("100Pを獲得しますか", Game.Run("tap ClickPointGetButton", "screen"));
		// dialog 0 answers the native dialog with its first button, the yes; the fallback message
		// then appears where a video would play.
		Assert.Contains("お試し下さい", Game.Run("dialog 0", "screen"));
		// ポイントの足りない定規（2500P）を二度押す → 動画を見るか → はい
		Assert.Contains("ポイントが足りません", Game.Run("dialog 0", "tap ClickPuckFrame 9", "tap ClickPuckFrame 9", "screen"));
		Assert.Contains("お試し下さい", Game.Run("dialog 0", "screen"));
		Game.Run("dialog 0");

		// ポイント獲得ダイアログ: 開く（Tapjoy は繋がらず残高は届かない）、動画ボタン、閉じる
		PointGetManager pointGet = SingletonCustom<PointGetManager>.Instance;
		// OpenDialog is called directly, and the two-second wait lets the opening finish before
		// IsOpenDialog is checked.
		pointGet.OpenDialog();
		Game.Run("wait 2");
		Assert.True(pointGet.IsOpenDialog());
		Assert.Contains("お試し下さい", Game.Run("tap ClickMovieAdButton", "screen"));
		Game.Run("dialog 0");
		// DialogContract closes the dialog, and the wait lets the closing finish before the check.
		pointGet.DialogContract();
		Game.Run("wait 1");
		Assert.False(pointGet.IsOpenDialog());
		Assert.Equal(points, GameSaveData.GetRulerPoint());

		// メイン: 落ちた後の「動画を見てコンティニュー」→ はい → 通信失敗 → リザルト、そこの動画ボタン
		Game.Run("tap ClickStartButton", "wait 5", "tap DebugNextAreaButton", "wait 3");
		Assert.Contains("通信に失敗しました", Game.Run("dialog 0", "screen"));
		Game.Run("dialog 0", "wait 5");
		// The result screen is detected by the presence of its manager component.
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<ResultManager>());
		Assert.Contains("お試し下さい", Game.Run("tap ClickPointGetButton", "screen"));
		// Any exception in the log fails the test even when every visible step passed.
		Assert.DoesNotContain("Exception", Game.Log.ToString());

		// チャレンジ: ハートが無い時のリトライ → 動画で全回復するか → はい → ハートは戻らない
		Named();
		PlayerPrefs.SetInt("PREF_STARTING_CHALLENGE", 1);
		// Server time is pinned so the challenge run does not depend on the real clock.
		NCMB.NCMBServer.Now = new DateTime(2024, 5, 1, 3, 0, 0, DateTimeKind.Utc);
		Game.Run("tap ClickSkipButton", "wait 2", "tap ClickChallengeButton", "wait 30");
		// Hearts are zeroed after the challenge has started, so the retry meets the empty-heart
		// check.
		GameSaveData.SetHeartNum(0);
		Assert.Contains("ハートが足りません", Game.Run("tap ClickRetryButton", "screen"));
		Assert.Contains("お試し下さい", Game.Run("dialog 0", "screen"));
		Assert.Equal(0, GameSaveData.GetHeartNum());
	}

	[Fact]
	public void TheResultShowsTheHouseAdPanelWhenNoNativeAdArrives()
	{
		// 落ちた後の「動画を見てコンティニュー」→ いいえ → リザルト
		Named();
		ToScene("ClickEasyButton", SceneManager.SCENE_TYPE.MAIN);
		// dialog 1 answers no to the continue offer, so play goes straight to the result screen.
		Game.Run("wait 3", "tap DebugNextAreaButton", "wait 3", "dialog 1", "wait 5");

		// i-mobile のネイティブ広告は届かないので自社広告を出し、長い説明文は流れる
		AdManager ad = AdManager.Instance;
		NativeAdManager panel = ad.imNativeAdParam_1.adObj;
		// Slot 1 is shown while not loaded, which is the case where the house ad fills the panel.
		Assert.True(ad.IsShowNativeAd(1));
		Assert.False(ad.IsLoadNativeAd(1));
		Assert.Contains("mAdTitle: 世界の中心で回る", Game.Run("screen"));
		// The description's x position is sampled one second apart; any change shows that the long
		// text is scrolling.
		float x = panel.mAdDescription.rectTransform.localPosition.x;
		Game.Run("wait 1");
		Assert.NotEqual(x, panel.mAdDescription.rectTransform.localPosition.x);

		// 読み込みの演出（呼ぶ画面はない）: ゲージが満ちてスタートで戻る
		bool started = false;
		// The callback should fire only through the panel's start button; six seconds are waited
		// so the gauge reaches 1 first.
		ad.NativeLoadStart2(() => started = true);
		Game.Run("wait 6");
		Assert.Equal(1f, panel.mGauge.fillAmount);
		panel.ClickStart();
		Assert.True(started);
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}

	[Fact]
	public void SharingOpensLineOrTwitterAndAYesToTheReviewAfterAClearOpensTheStore()
	{
		Named();
		// Both share buttons are checked only through the lines they add to the log.
		Game.Run("tap ClickLineButton", "tap ClickTwitterButton");
		Assert.Contains("OpenURL: http://line.naver.jp/R/msg/text/?", Game.Log.ToString());
		Assert.Contains("AndroidJava: com.posttwitter.PostTwitter.Post", Game.Log.ToString());

		// 初めてのクリアでレビューのお願い: はい → ストアを開き、もう出さない印を残す
		ToScene("ClickEasyButton", SceneManager.SCENE_TYPE.MAIN);
		// The drag flicks the ruler and the contact step reports it touching the goal, clearing
		// the stage; the review request then shows as a native dialog.
		Assert.Contains("native dialog: 「ねぇ、かして。」", Game.Run("wait 3", "drag 320 500 320 300", "contact Ruler_0(Clone) StageGoal", "wait 4", "screen"));
		// The store must not be opened yet, so the store line found after the answer comes from
		// the yes.
		Assert.DoesNotContain("market://", Game.Log.ToString());
		Game.Run("dialog 0");
		Assert.Contains("OpenURL: market://details?id=jp.co.dravito.lormerio.pleaselendtome", Game.Log.ToString());
		Host.Reset();
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE_REVIEW_FLG1"));
	}

	[Fact]
	public void AScreenshotIsSavedAsPngShownAndClosedAndThePauseLifts()
	{
		// A fresh temp directory per run takes the shot files through the environment variable; it
		// is cleared in finally so later tests do not write there.
		string dir = Path.Combine(Path.GetTempPath(), "rulerflick-shot-" + Guid.NewGuid());
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
		ScreenShotManager shot = null;
		try {
			// 定規選択: 撮るとポーズ、閉じるとポーズが解ける
			ToRulerSelect();
			shot = SingletonCustom<ScreenShotManager>.Instance;
			Game.Run("tap ClickScreenShotButton");
			Assert.True(shot.IsDialogFlg());
			// The start of the saved file is compared with a fixed byte header, and the shown
			// texture must match the screen width.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(Path.Combine(dir, "PNG.png"))[..4]);
			Assert.Equal(Screen.width, shot.mScreenShot.material.mainTexture.width);
			Assert.Contains("ScreenShot: " + Path.Combine(dir, "PNG.png"), Game.Log.ToString());
			Game.Run("tap ClickScreenShotNoButton");
			Assert.False(shot.IsDialogFlg());
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));

			// メイン: 撮った後はポーズメニューが開き、ポーズはその再開で解ける
			Game.Run("tap ClickStartButton", "wait 5", "tap ClickScreenShotButton");
			Assert.True(shot.IsDialogFlg() && File.Exists(Path.Combine(dir, "JPG.png")));
			Game.Run("tap ClickScreenShotNoButton");
			Assert.False(shot.IsDialogFlg());
			Assert.True(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
			Game.Run("tap ClickResumeButton");
			Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		} finally {
			Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
		}
	}

	[Fact]
	public void TheStoreAnswersUnpaidAndOnlyAPaidPurchaseIsCredited()
	{
		Game.Start();
		BillingManager billing = BillingManager.instance;
		// Without the test answer the store replies unpaid, so this first request credits nothing.
		billing.ShowBillingWindow("point_1000");
		Assert.Equal(0, billing.ShopPoint);
		try {
			// TestAnswerPaid is a static switch, reset in finally so a failing call cannot leave
			// later purchases answered as paid.
			BillingStore.TestAnswerPaid = true;
			billing.ShowBillingWindow("point_1000");
		} finally {
			BillingStore.TestAnswerPaid = false;
		}
		Assert.Equal(1000, billing.ShopPoint);
	}

	[Fact]
	public void TheDebugScreensAndTheRulerSelectDebugButtonsWork()
	{
		// 開発者がシーンに置く通信テスト・PlayerPrefs テスト・ボタン・通信中表示
		Game.Start();
		// The debug components are built by hand on one object; Wire.Set, Wire.Fill and Wire.Child
		// give them their fields and child objects before any tap.
		GameObject debug = new GameObject("Debug");
		TestNetwork network = debug.AddComponent<TestNetwork>();
		Wire.Set(network, "otherStageData", Wire.Fill(Wire.Child<TestData>(debug, "OtherStage")));
		Wire.Fill(network);
		Wire.Fill(debug.AddComponent<PrefsTest>());
		TestBt button = Wire.Set(debug.AddComponent<TestBt>(), "button", Wire.Child(debug, "Button", typeof(tk2dButton), typeof(tk2dSprite)).GetComponent<tk2dButton>());
		TestDialog dialog = Wire.Fill(debug.AddComponent<TestDialog>());
		Assert.Contains("stateText: ステージが見つかりました", Game.Run("tap ClickChallengeStage", "wait 2", "screen"));
		Assert.Contains("stateText: ランクを送信しました", Game.Run("tap ClickSendRank", "wait 2", "screen"));
		Assert.Contains("stateText: ランクを受信しました", Game.Run("tap ClickGetRank", "wait 2", "screen"));
		Assert.Contains("log: Count:10000", Game.Run("tap Write", "screen"));
		// Invalid should disable the wrapped button, which is read back through Wire.Get.
		button.Invalid();
		Assert.False(((tk2dButton)Wire.Get(button, "button")).enabled);
		dialog.Show();
		Assert.DoesNotContain("Exception", Game.Log.ToString());

		// 定規選択のデバッグボタン（ネイティブダイアログで「はい」）
		ToRulerSelect();
		Game.Run("tap DebugButton", "dialog 0");
		Assert.Equal(0, GameSaveData.GetRulerPoint());
		Assert.Contains("pointText: 510", Game.Run("tap DebugButton2", "dialog 0", "screen"));
		Game.Run("tap DebugReleaseSpecialChallenge", "dialog 0");
		Assert.True(GameSaveData.IsRulerUnlock(38) && GameSaveData.IsRulerUnlock(39));
		Game.Run("tap DebugRockSpecialChallenge", "dialog 0");
		Assert.False(GameSaveData.IsRulerUnlock(39));
		// Ruler 22 is opened first so that the release-special button can be seen locking it
		// again.
		GameSaveData.OpenRuler(22);
		Game.Run("tap DebugReleaseSpecial", "dialog 0");
		Assert.False(GameSaveData.IsRulerUnlock(22));
	}

	[Fact]
	public void TheDirectTapAndExchangerPluginsReachTheAndroidStandIn()
	{
		Game.Start();
		new GameObject("DirectTap").AddComponent<DirectTapPluginAndroid>();
		new DirectTapPluginAndroid.Starter("APP").SetFullScreenOrientation(DirectTapPluginAndroid.FullScreenOrientationPortrait).SetTestMode(true).Start();
		new DirectTapPluginAndroid.FullScreen().SetUseListener(true).Show();
		new DirectTapPluginAndroid.Icon().SetIconPosition(DirectTapPluginAndroid.IconPositionTop).SetIconNumber(3).Show();
		new DirectTapPluginAndroid.Banner().SetBannerPosition(DirectTapPluginAndroid.BannerPositionBottom).Show();
		DirectTapPluginAndroid.Banner.Dismiss();
		new DirectTapPluginAndroid.AdsIcon().SetAdNumber(2).Get();
		new GameObject("Exchanger").AddComponent<ExchangerPluginAndroid>();
		ExchangerPluginAndroid.Start("APP", ExchangerPluginAndroid.OrientationPortrait, true);
		ExchangerPluginAndroid.ShowPrelude(true, new ExchangerPluginAndroid.PreludeConfig { Position = ExchangerPluginAndroid.PreludeConfig.PositionTop });
		ExchangerPluginAndroid.DismissPrelude();
		// After one wait, each expected call name must appear somewhere in the log.
		Game.Run("wait 1");
		foreach (string call in new[] { "directtap.UnityWrapper.start", "showFullScreen", "showIcon", "showBanner", "dismissBanner", "getAds", "metaps.UnityWrapper.start", "showPrelude", "dismissPrelude" })
			Assert.Contains(call, Game.Log.ToString());
	}
}
