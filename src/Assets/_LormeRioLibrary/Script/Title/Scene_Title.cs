/*
 * Runs a title screen: Init grants first-launch points and clears the opening flag, and Resume
 * refreshes sound, ads, a randomly chosen character and the logo bob, then either plays the
 * opening or asks the server for data. Every button handler first checks IsButtonActive. The
 * gameplay and ranking handlers record selectScene and demand a user name through IsAttachName, so
 * the name dialog's callback can resume the interrupted action. A first-time help screen can also
 * call back into the same handler. Challenge entry is gated on the server reply kept in
 * NiftyNetwork.returnServer, and one-time flags persist across launches in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Scene_Title : StateBaseClass
{
    /// <summary>
    /// Which gated button started the name-entry flow; CallBackCompleteEntryName switches on it to
    /// continue that action.
    /// </summary>
    private enum SelectScene
    {
        MAIN,
        CHALLENGE,
        RANKING,
        CHALLENGE_RANKING
    }
    
    private const string PREF_OPENING_OPEN						= "PREF_OPENING_OPEN";								//< 先頭に常時差し込んであるデータ名をいじって、次回初期化を起こす
    private const string PREF_FIRST_STARTING					= "PREF_FIRST_STARTING";							//< は・・・初回起動
    private const string PREF_FIRST_COMMUNITY                   = "PREF_FIRST_COMMUNITY";                           //< コミュ登録したことあるかど
    /// <summary>
    /// Set to 1 on the first Resume, which forces character index 0 that one time; later Resumes
    /// pick at random.
    /// </summary>
    private const string PREF_FIRST_GIRL						= "PREF_FIRST_GIRL";

    public tk2dButtonController mSoundButton;
    private bool mStartFlg               = false;

    [SerializeField] private tk2dSpriteController charaSprite;
    [SerializeField] private HeartListManager heartList;
    [SerializeField] private tk2dSpriteController logoSprite;
    private Vector3 logoDefPos;
    [SerializeField] private RankingEntryManager		rankingEntryManager;
    private bool isMoveChallengeStage									= false;
    private GameSaveData.PlayMode		titleGirl;
    [SerializeField] private OpeningManager				openingManager;
    /// <summary>
    /// Key declared here but not read or written by the methods shown.
    /// </summary>
    private const string PREF_NAME_CHANGE						= "PREF_NAME_CHANGE";
    /// <summary>
    /// Set to 1 the first time the challenge button passes the name check, so its help screen shows
    /// only once.
    /// </summary>
    private const string PREF_STARTING_CHALLENGE				= "PREF_STARTING_CHALLENGE";
    /// <summary>
    /// Set to 1 the first time the start button passes the name check, so its help screen shows
    /// only once.
    /// </summary>
    private const string PREF_STARTING_MAIN						= "PREF_STARTING_MAIN";
    /// <summary>
    /// Holds the last gated click. Its default is MAIN, the enum's first value, until a button sets
    /// it.
    /// </summary>
    private SelectScene selectScene;

    private const float COMMUNITY_INIT_TIME						= 4f;
    /// <summary>
    /// Read by IsButtonActive; while true every button handler returns early.
    /// </summary>
    private bool communityLoadFlg = false;
    private float mCommunityInitTime = 0.00f;

    /// <summary>
    /// Static, so it keeps its value across instances of this scene. When true, Resume skips the
    /// opening even if the pref says it has not played.
    /// </summary>
    private static bool						isPlayOpening				= false;

    [SerializeField, Header("学校シリーズチェック")] private tk2dSpriteController				    schoolSeriesCheck;
    /// <summary>
    /// Cycles 0 to 4 in PlayerPrefs; the check badge is shown only when it reads 0.
    /// </summary>
    private const string SCHOOL_SERIES_CHECK_CNT                = "SCHOOL_SERIES_CHECK_CNT";

    /// <summary>
    /// Runs setup that does not depend on Resume: it opens three rulers and shows an ad popup. It
    /// also caches the logo's rest position, which PlayLogoAnimation later returns to.
    /// </summary>
    public override void Init()
    {
		GameSaveData.OpenRuler( 0, GameSaveData.ERASER_COLOR_TYPE.NORMAL );
		GameSaveData.OpenRuler( 12, GameSaveData.ERASER_COLOR_TYPE.NORMAL );
		GameSaveData.OpenRuler( 13, GameSaveData.ERASER_COLOR_TYPE.NORMAL );

        AdManager.Instance.ShowiMobileTextPopUp(1);

        logoDefPos = logoSprite.transform.position;

		isMoveChallengeStage						= false;
		// プレイヤープリファレンスがないと初回？
		if( PlayerPrefs.GetInt( PREF_FIRST_STARTING, 0 ) == 0 )
		{
			// The flag is written before the points are added, so the 2000-point grant happens at
			// most once per install.
			PlayerPrefs.SetInt( PREF_FIRST_STARTING, 1 );
			GameSaveData.AddRulerPoint( 2000 );
		}

		// Clearing this makes the next Resume play the opening, unless isPlayOpening is true.
		PlayerPrefs.SetInt( PREF_OPENING_OPEN, 0 );

    }

    /// <summary>
    /// Re-applies screen state each time the title is shown, so it must not assume Init ran just
    /// before it.
    /// </summary>
    public override void Resume()
    {
        // BGMの設定
        if (!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop();
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            SingletonCustom<AudioManager>.Instance.BgmStop();
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE);
        }

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        AdManager.Instance.RequestNativeAd(0);
        AdManager.Instance.RequestNativeAd(1);

        // mStartFlg starts false, so the first Resume skips the interstitial and every later
        // Resume shows one.
        if (mStartFlg)
        {
            AdManager.Instance.ShowInterstitial(AdManager.INTERSTITIAL_TYPE.TITLE);
        }
        mStartFlg = true;

        // キャラ画像読み込み
        int index = UnityEngine.Random.Range(0, 6);
		if( PlayerPrefs.GetInt( PREF_FIRST_GIRL, 0 ) == 0 )
		{
			PlayerPrefs.SetInt( PREF_FIRST_GIRL, 1 );
			index						= 0;
		}
		// The same index is cast to PlayMode and later decides which character's opening and title
		// voice play.
		titleGirl									= (GameSaveData.PlayMode)index;
        charaSprite.TextureName = "girl_" + index;
		// Each child is renamed to that character's eye sprite by name. All children are then
		// moved to a per-character offset, so the eyes line up with the chosen body sprite.
		foreach( Transform checkT in charaSprite.transform )
        {
			switch( checkT.name )
			{
				case "EyeOpen":
				checkT.GetComponent<tk2dSprite>().SetSprite( "girl_" + index + "_eye_open" );
					break;
				case "EyeHalfClose":
				checkT.GetComponent<tk2dSprite>().SetSprite( "girl_" + index + "_eye_halfclose" );
					break;
				case "EyeClose":
				checkT.GetComponent<tk2dSprite>().SetSprite( "girl_" + index + "_eye_close" );
					break;
			}
			switch( index )
			{
				case 0:
				checkT.SetLocalPosition( -8.7f, 185.1f, -1f );
					break;
				case 1:
				checkT.SetLocalPosition( -57f, 163.4f, -1f );
					break;
				case 2:
				checkT.SetLocalPosition( -42f, 174.2f, -1f );
					break;
				case 3:
				checkT.SetLocalPosition( 19.7f, 195.6f, -1f );
					break;
				case 4:
				checkT.SetLocalPosition( -4.8f, 199.6f, -1f );
					break;
				case 5:
				checkT.SetLocalPosition( -40f, 172f, -1f );
					break;
			}
		}

		PlayLogoAnimation();

        // ランキング画面から戻ってきたらそのランキング画面を開くよう設定する
        GameSaveData.SetSelectRanking( GameSaveData.PlayMode.NONE );

        // プレイヤーがどちらモードを遊びたいかの設定
        GameSaveData.SetPlayMode( GameSaveData.PlayMode.NONE );

        // 初回起動時はmain側でランキングを読み込むようする
        PlayerPrefs.SetInt( ResultManager.PREF_RANKING_FROM_RESULT, 0 );

        // オープニングを表示する
        if( PlayerPrefs.GetInt( PREF_OPENING_OPEN, 0 ) == 0 && isPlayOpening == false )
		{
			openingManager.PlayOpening(titleGirl);
			PlayerPrefs.SetInt(PREF_OPENING_OPEN, 1);
		}
		else
		{
			StartCallServer();
		}

		// The badge shows when the counter reads 0, then the counter advances mod 5. For example,
		// stored values 0,1,2,3,4 show it only on the first of each five Resumes, and after 4 it
		// wraps back to 0.
		schoolSeriesCheck.gameObject.SetActive( PlayerPrefs.GetInt( SCHOOL_SERIES_CHECK_CNT, 0 ) == 0 );
		PlayerPrefs.SetInt( SCHOOL_SERIES_CHECK_CNT, ( PlayerPrefs.GetInt( SCHOOL_SERIES_CHECK_CNT, 0 ) + 1 ) % 5 );
		if( schoolSeriesCheck.gameObject.activeSelf )
		{
			// Stops any earlier tween and restarts from scale 0, so repeated Resumes do not stack
			// animations.
			iTween.Stop( schoolSeriesCheck.gameObject );
			schoolSeriesCheck.transform.SetLocalScale( 0, 0 );
            schoolSeriesCheck.ColorA = 1f;

            iTween.ScaleTo(schoolSeriesCheck.gameObject, iTween.Hash(
                iTween.PARAM_LIST.IS_LOCAL, true,
                iTween.PARAM_LIST.X, 1f,
                iTween.PARAM_LIST.Y, 1f,
                iTween.PARAM_LIST.TIME, 1f,
                iTween.PARAM_LIST.DELAY, 0f));

            // Waits 1.25 s, longer than the 1 s grow tween, so the pulse starts after the badge
            // reaches full size.
            this.StartCoroutine(_SchoolSeriesCheckScaling(1.25f));
		}

	}

    private IEnumerator _SchoolSeriesCheckScaling(float _delay)
    {
        // After the delay the badge pulses between scale 1 and 1.1 in a ping-pong loop that
        // continues until iTween.Stop is called on it.
        yield return new WaitForSeconds(_delay);

        iTween.ScaleTo(schoolSeriesCheck.gameObject, iTween.Hash(
            iTween.PARAM_LIST.IS_LOCAL, true,
            iTween.PARAM_LIST.X, 1.1f,
            iTween.PARAM_LIST.Y, 1.1f,
            iTween.PARAM_LIST.TIME, 1f,
            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine,
            iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong));
    }

    private void Update()
    {
        // Keeps the base class's per-frame work running before this screen adds its back-key
        // handling.
        base.Update();
        // The back key acts only when no button lock, opening or help screen is active; in that
        // case it asks AdManager to show its bead.
        if ( Input.GetKeyDown( KeyCode.Escape ) && IsButtonActive() && !openingManager.IsActiveObject() && !SingletonCustom<HelpManager>.Instance.IsShowHelp() )
        {
            AdManager.Instance.ShowBead();
        }
    }

    /// <summary>
    /// タイトルボタンを押した時の処理
    /// </summary>
    public void ClickStartButton()
    {
        if(!IsButtonActive())
            return;

        // Set before the name check, so the name dialog's callback knows to continue the start
        // action.
        selectScene = SelectScene.MAIN;
        if( !IsAttachName() )
		{
			return;
		}

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );

		// On first use the help is shown and CallBackEndMainHelp calls this method again. Because
		// the pref is already 1 by then, the second pass takes the else branch.
		if( PlayerPrefs.GetInt( PREF_STARTING_MAIN, 0 ) == 0 )
		{
			PlayerPrefs.SetInt( PREF_STARTING_MAIN, 1 );
			SingletonCustom<HelpManager>.Instance.ShowHelp( 0, 2, false, CallBackEndMainHelp );
		}
		else
		{
			if( GameSaveData.GetContinueFlg() )
			{
				// The dialog's buttons are wired to PlayContinue and PlayNoContinue by name
				// string, so renaming those methods breaks the buttons.
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( "続きから" + Environment.NewLine + "プレイしますか？", new GameObject[] { gameObject, gameObject }, new string[] { "PlayContinue", "PlayNoContinue" }, new string[] { "はい", "いいえ" } );
			}
			else
			{
				SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MODE_SELECT);
			}
		}
	}

	/// <summary>
	/// はい実行
	/// </summary>
	private void PlayContinue()
	{
		// Changes scene and also sets the continue flag. PlayNoContinue leaves the flag unchanged.
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN );
		GameSaveData.SetContinueFlg( true );
	}

	/// <summary>
	/// いいえ実行
	/// </summary>
	private void PlayNoContinue()
	{
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MODE_SELECT );
	}

	/// <summary>
	/// チャレンジボタンを押した時の担当
	/// </summary>
	public void ClickChallengeButton()
    {
        if(!IsButtonActive())
            return;

		// Recorded before any early return, so the name-entry callback can resume the challenge
		// flow.
		selectScene = SelectScene.CHALLENGE;
		if( !IsAttachName() )
		{
			return;
		}
		
		// チャレンジ関係は初回ヘルプを見せる
		if( PlayerPrefs.GetInt( PREF_STARTING_CHALLENGE, 0 ) == 0 )
		{
			PlayerPrefs.SetInt( PREF_STARTING_CHALLENGE, 1 );
			// Returns without checking the server; CallBackEndChallengeHelp re-enters this method,
			// which then reaches IsActiveChallenge.
			SingletonCustom<HelpManager>.Instance.ShowHelp( 3, 3, false, CallBackEndChallengeHelp );
			return;
		}

		// A false result means a dialog is already showing: an update request, a server message
		// with a continue button, or a message only.
		if( !IsActiveChallenge() )
		{
			return;
		}
		
		// プレイヤーがどちらモードを遊びたいかの設定
		GameSaveData.SetPlayMode( GameSaveData.PlayMode.CHALLENGE );
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MODE_SELECT);
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
    }

    /// <summary>
    /// リリース用ではいじれないやでー
    /// </summary>
    public void DebugClickChallengeButton()
    {
        if(!IsButtonActive())
            return;

		// プレイヤーがどちらモードを遊びたいかの設定
		GameSaveData.SetPlayMode( GameSaveData.PlayMode.CHALLENGE );

 		// チャレンジステージをセットする(学年と順序)
		int[] difficultyData						= new int[] { UnityEngine.Random.Range( 0, GameSaveData.MAX_SELECT_CHALLENGE_STAGE ), UnityEngine.Random.Range( 0, GameSaveData.MAX_SELECT_CHALLENGE_STAGE ) };
		GameSaveData.SetChallengeStageData( difficultyData );
		Scene_Main.SetChallengeStartFlg( false );

		// 乗っ取り先をランダムで
		GameSaveData.SetChallengeGirlMode( (GameSaveData.PlayMode)UnityEngine.Random.Range( 0, 2 ) );

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN );
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
    }

    /// <summary>
    /// チャレンジランキングを押した時の担当
    /// </summary>
    public void ClickChallengeRankingButton()
    {
        if(!IsButtonActive())
            return;

		selectScene = SelectScene.CHALLENGE_RANKING;
		if( !IsAttachName() )
		{
			return;
		}
		
		if( !IsActiveChallenge() )
		{
			return;
		}

        // ランキング画面から戻ってきたらそのランキング画面を開くよう設定する
        GameSaveData.SetSelectRanking( GameSaveData.PlayMode.CHALLENGE );

        SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.RANKING );
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
    }

    /// <summary>
    /// ランキングボタンを押した時の担当
    /// </summary>
    public void ClickRankingButton()
    {
        if(!IsButtonActive())
            return;

		selectScene = SelectScene.RANKING;
		if( !IsAttachName() )
		{
			return;
		}
		
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING);
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
	}

    /// <summary>
    /// ヘルプボタンを押した時の担当
    /// </summary>
    public void ClickHelpButton()
    {
        if(!IsButtonActive())
            return;
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		// Unlike the start and challenge help calls, this passes no callback, so closing the help
		// only returns to the title.
		SingletonCustom<HelpManager>.Instance.ShowHelp( 0 );
	}

    /// <summary>
    /// サウンドボタンを押した時の担当
    /// </summary>
    public void ClickSoundButton()
    {
        if(!IsButtonActive())
            return;

        // フラグ逆転
        SingletonCustom<AudioManager>.Instance.ReverseBgmFlg();
        SingletonCustom<AudioManager>.Instance.ReverseSeFlg();
		SingletonCustom<GirlVoiceManager>.Instance.ReverseEnabled();

        // 反映されたフラグを元にボタンの画像とBGMを制御する
        if (!SingletonCustom<AudioManager>.Instance.GetSeFlg())
        {
            mSoundButton.TextureName = "btn_sound_off";
            SingletonCustom<AudioManager>.Instance.BgmStop();
        }
        else
        {
            mSoundButton.TextureName = "btn_sound_on";
            SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE);
        }

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
    }

	public void ClickAppButton()
	{
        if (!IsButtonActive())
            return;

        // Opens an external store listing in the browser or store app.
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );	
	}

	public void ClickSchoolSeriesButton()
    {
        if (!IsButtonActive())
            return;

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.SCHOOL_SERIES);

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );	
	}

	public void ClickShareButton()
	{
		if( !IsButtonActive() )
			return;

        // Adds up each stage's score that is above zero; zero or negative scores are skipped.
        int totalScore      = 0;
        int scoretemp       = 0;
        for (int stageID = 0; stageID < Define.STAGE_NUM; stageID++)
        {
            scoretemp       = GameSaveData.LoadStageData(stageID / Define.STAGE_NUM, stageID % Define.STAGE_NUM);

            if( scoretemp > 0 )
			{
				totalScore					+= scoretemp;
			}
		}
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
	}
	
	private void ClickLineButton()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        // Shares a fixed promotional text through AdManager's share call.
        AdManager.Instance.ShowShareLine("アプリ「ねぇ、かして。」" + Environment.NewLine + Environment.NewLine + 
            "定規を弾いて、跳ばして、彼女のもとへ届けよう！" + Environment.NewLine +
            "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.pleaselendtome");
    }

    private void ClickTwitterButton()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
        // Shares the same fixed promotional text as the other share handler.
        AdManager.Instance.ShowShareTwitter("アプリ「ねぇ、かして。」" + Environment.NewLine + Environment.NewLine +
            "定規を弾いて、跳ばして、彼女のもとへ届けよう！" + Environment.NewLine +
            "アプリURL : https://play.google.com/store/apps/details?id=jp.co.dravito.lormerio.pleaselendtome",
            string.Empty);
    }

    /// <summary>
    /// モード選択：BGMの「はい」ボタンを押した時の担当
    /// </summary>
    public void ClickYesButton()
    {
        if(!IsButtonActive())
            return;

        // Both this and ClickNoButton save the same flag value; they differ only in which scene
        // comes next.
        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        // Save writes the pref out now instead of waiting for the application to quit.
        PlayerPrefs.Save();
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
	}

    /// <summary>
    /// モード選択：BGMの「いいえ」ボタンを押した時の担当
    /// </summary>
    public void ClickNoButton()
    {
        if(!IsButtonActive())
            return;

        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MODE_SELECT);

        PlayerPrefs.SetInt("SINGLE_MODE_FLG", 1);
        PlayerPrefs.Save();

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
	}

	/// <summary>
	/// チャレンジ確認ダイアログのはいを押した時の担当
	/// </summary>
	public void ClickChallengeYesButton()
	{
        if(!IsButtonActive())
            return;
		
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MAIN );

        // Same result as PlayContinue, for the dialog that is wired to public handlers.
        GameSaveData.SetContinueFlg( true );

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
    }

	/// <summary>
	/// チャレンジ確認ダイアログのいいえを押した時の担当
	/// </summary>
	public void ClickChallengeNoButton()
	{
        if(!IsButtonActive())
            return;

		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MODE_SELECT );
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK02 );
    }

	/// <summary>
	/// なまえ変えるボタン
	/// </summary>
	private void ClickNameChangeButton()
	{
		if( !IsButtonActive() )
		{
			return;
		}
		
		// Opens the same name dialog that IsAttachName uses, with the same callback. That callback
		// then acts on whatever selectScene was last recorded.
		rankingEntryManager.OpenDialog( CallBackCompleteEntryName, RankingEntryManager.DIALOG_TYPE.USER_NAME );

		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
	}
	
	/// <summary>
	/// 名前ある？
	/// </summary>
	private bool IsAttachName()
	{
		// An empty stored name opens the entry dialog and returns false, so every gated handler
		// stops until the name is entered.
		if( GameSaveData.GetUserName() == string.Empty )
		{
			rankingEntryManager.OpenDialog( CallBackCompleteEntryName, RankingEntryManager.DIALOG_TYPE.USER_NAME );
			
			// サウンド
			SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// 名前入力が終わった時にコールする
	/// </summary>
	private void CallBackCompleteEntryName()
	{
		// Each case restarts its flow after the name is entered. For MAIN and CHALLENGE it only
		// shows the first-time help, whose callback re-enters the click handler. If that help was
		// already seen, nothing more happens here. The ranking cases call their click handler
		// again directly.
		switch(selectScene)
		{
		case SelectScene.MAIN:
			if( PlayerPrefs.GetInt( PREF_STARTING_MAIN, 0 ) == 0 )
			{
				PlayerPrefs.SetInt( PREF_STARTING_MAIN, 1 );
				SingletonCustom<HelpManager>.Instance.ShowHelp( 0, 2, false, CallBackEndMainHelp );
			}
			break;
		case SelectScene.CHALLENGE:
			if( PlayerPrefs.GetInt( PREF_STARTING_CHALLENGE, 0 ) == 0 )
			{
				PlayerPrefs.SetInt( PREF_STARTING_CHALLENGE, 1 );
				SingletonCustom<HelpManager>.Instance.ShowHelp( 3, 3, false, CallBackEndChallengeHelp );
			}
			break;
		case SelectScene.RANKING:
			ClickRankingButton();
			break;
		case SelectScene.CHALLENGE_RANKING:
			ClickChallengeRankingButton();
			break;
		}
	}

	/// <summary>
	/// ヘルプ終わった時の処理
	/// </summary>
	private void CallBackEndMainHelp()
	{
		// Re-enters the start handler after the help closes. By then PREF_STARTING_MAIN is 1, so
		// the help is not shown a second time.
		ClickStartButton();
	}

	/// <summary>
	/// チャレンジのヘルプ終了時
	/// </summary>
	private void CallBackEndChallengeHelp()
	{
		ClickChallengeButton();
	}

	private void ClickOpeningButton()
	{
		if( !IsButtonActive() )
		{
			return;
		}
		
		openingManager.PlayOpening( titleGirl );
		
		// サウンド
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
	}
	
	
	/// <summary>
	/// ボタンを操作出来る状態か？
	/// </summary>
	private bool IsButtonActive()
	{
		// Buttons are blocked while a network call, a scene fade, a dialog or the community load
		// is in progress. This also keeps dialog callbacks such as the name entry from starting a
		// second action at the same time.
		return !SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() &&
			!SingletonCustom<SceneManager>.Instance.GetFadeFlg() &&
				!SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() &&
				!communityLoadFlg;
	}


	private void ShowConnectionTimeOut()
	{
	}

	public void StartCallServer()
	{
		// CallbackServer receives the result. On failure it offers a retry dialog that calls this
		// method again by name.
		SingletonCustom<NiftyNetwork>.Instance.CallServer( true, CallbackServer );
	}
	
	/// <summary>
	/// サーバーからデータ受け取ったとき
	/// </summary>
	public void CallbackServer( NiftyNetwork.ReturnServer value )
	{
		if( value.success )
		{
			Debug.Log( "サーバーデータを受信しました" );

			// タイトルコールボイス再生
			SingletonCustom<GirlVoiceManager>.Instance.Play( titleGirl, GirlVoiceManager.VOICE_INDEX.TITLE_CALL );

			// 成功したら、ランキングボーナスの報酬確認
			if( value.yesterdayRankNum > 0 && value.yesterdayRankNum <= GameSaveData.RANKING_BOADER )
			{
				GameSaveData.AddRulerPoint( GameSaveData.RANKING_REWARD_POINT );
				// Reported to the server right after the points are granted locally.
				SingletonCustom<NiftyNetwork>.Instance.SetRewardFlg();

				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( "<size=27>前回のランキングで</size>" + Environment.NewLine +
					"<size=27>" + GameSaveData.RANKING_BOADER + "位以内に入りました</size>"  + Environment.NewLine +
					Environment.NewLine +
				    "<size=27>" + GameSaveData.RANKING_REWARD_POINT + "Pゲット！</size>", null, string.Empty );
			}
		}
		else
		{
			Debug.Log( "通信に失敗しました" );
			// Buttons map by name to StartCallServer, which retries, and CancelConnect.
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( "通信に失敗しました" + Environment.NewLine + "再送信しますか？", new GameObject[] { gameObject, gameObject }, new string[] { "StartCallServer", "CancelConnect" }, new string[] { "はい", "いいえ" } );
			return;
		}
	}

	private void CancelConnect()
	{
		this.StartCoroutine( _CancelConnect() );
	}

	private System.Collections.IEnumerator _CancelConnect()
	{
		// Yields once per frame until no dialog is open.
		while( SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog() )
		{
			yield return null;
		}
	}

	private bool IsActiveChallenge()
	{
		// If the server reports a newer Android version than this build, challenge mode is refused
		// and an update dialog is shown.
		if( Define.APP_VERSION_NO_ANDROID < SingletonCustom<NiftyNetwork>.Instance.returnServer.android )
		{
			RequestAppUpdate();
			return false;
		}
		
		// State 0 lets the caller continue. State 1 shows the server message, and its button calls
		// MoveChallengeStage. State 2 shows the message only. Any other value also returns true.
		switch( SingletonCustom<NiftyNetwork>.Instance.returnServer.state )
		{
		case 0:
			break;
		case 1:
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( SingletonCustom<NiftyNetwork>.Instance.returnServer.message, gameObject, "MoveChallengeStage" );
			return false;
		case 2:
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( SingletonCustom<NiftyNetwork>.Instance.returnServer.message, null, string.Empty );
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// サーバーメッセージ確認後、チャレンジへ進む
	/// </summary>
	private void MoveChallengeStage()
	{
		// Sets the play mode and changes scene directly, without the help or name checks that
		// ClickChallengeButton performs.
		isMoveChallengeStage						= true;
		GameSaveData.SetPlayMode( GameSaveData.PlayMode.CHALLENGE );
		SingletonCustom<SceneManager>.Instance.NextScene( SceneManager.SCENE_TYPE.MODE_SELECT );
	}

	private void RequestAppUpdate()
	{
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( "新しいアプリの" + Environment.NewLine + "バージョンがあります" + Environment.NewLine + "アップデートを" + Environment.NewLine + "お願いします", gameObject, "AppUpdate" );
	}
	
	private void AppUpdate()
	{
		// Opens this app's store page by its market id so the user can update.
		Application.OpenURL("market://details?id=jp.co.dravito.lormerio.pleaselendtome");
	}

    private void PlayLogoAnimation()
    {
        // Resets to the rest position cached in Init before starting the bob, so repeated Resumes
        // do not drift.
        logoSprite.transform.position = logoDefPos;
        OnCompleteLogoUp();
    }

    private void OnCompleteLogoUp()
    {
        // Moves the logo 15 units up over 2 s, then calls OnCompleteLogoDown by name. The two
        // callbacks alternate without end.
        iTween.MoveTo(logoSprite.gameObject,
                      iTween.Hash("y",logoDefPos.y + 15f,
                      "time", 2f,
                      "easetype", iTween.EaseType.easeInOutQuad,
                      "oncomplete", "OnCompleteLogoDown",
                      "oncompletetarget", gameObject));
    }
    private void OnCompleteLogoDown()
    {
        iTween.MoveTo(logoSprite.gameObject, 
                      iTween.Hash("y", logoDefPos.y,
                      "time", 2f,
                      "easetype", iTween.EaseType.easeInOutQuad,
                      "oncomplete", "OnCompleteLogoUp",
                      "oncompletetarget", gameObject));
    }

    /// <summary>
    /// Stops the logo loop and the title voice when this object is disabled, so neither continues
    /// past this screen.
    /// </summary>
    private void OnDisable()
    {
        iTween.Stop(logoSprite.gameObject);
		SingletonCustom<GirlVoiceManager>.Instance.Stop( titleGirl, GirlVoiceManager.VOICE_INDEX.TITLE_CALL );
	}



	public void DebugEraserUnLockButton()
	{
		DialogManager.Instance.SetLabel( "はい", "いいえ", "Close" );
		
		// On confirmation, writes an encrypted "1" under PREF_PUCK_OPEN0 through PREF_PUCK_OPEN18.
		DialogManager.Instance.ShowSelectDialog( "定規を全てアンロックします", ( bool result ) =>
		{
            if (result)
            {
				for( int i = 0 ; i < 19 ; i++ )
				{
					PlayerPrefs.SetString( "PREF_PUCK_OPEN" + i, EncDec.EncryptString( 1.ToString(), GameSaveData.pass ) );
				}
			}
		} );
	}
	
	
    public void DebugEraserLockButton()
	{
		DialogManager.Instance.SetLabel( "はい", "いいえ", "Close" );
		
		// On confirmation, writes an encrypted "0" under keys 0–20, 25–33 and 42–57, and saves 0
		// as the endless clear data. The dialog text says a restart is needed.
		DialogManager.Instance.ShowSelectDialog( "定規を全てロックして、スコアを初期化します" + Environment.NewLine + "(ゲーム再起動が必要)", ( bool result ) =>
		{
            if (result)
            {
				int i;
				for( i = 0 ; i < 21 ; i++ )
				{
					PlayerPrefs.SetString( "PREF_PUCK_OPEN" + i, EncDec.EncryptString( 0.ToString(), GameSaveData.pass ) );
				}
				for( i = 25 ; i < 34 ; i++ )
				{
					PlayerPrefs.SetString( "PREF_PUCK_OPEN" + i, EncDec.EncryptString( 0.ToString(), GameSaveData.pass ) );
				}
				for( i = 42 ; i < 58 ; i++ )
				{
					PlayerPrefs.SetString( "PREF_PUCK_OPEN" + i, EncDec.EncryptString( 0.ToString(), GameSaveData.pass ) );
				}
				GameSaveData.SaveEndlessClearData( 0 );

				for( i = 0 ; i < 4 ; i++ )
				{
					PlayerPrefs.SetString( "PREF_PUCK_OPEN" + i, EncDec.EncryptString( 0.ToString(), GameSaveData.pass ) );
				}
			}
		});
		
	}
	
	
	public void DebugAddPointButton()
	{
		// Adds 10000 points, then shows a dialog with no callback.
		GameSaveData.AddRulerPoint( 10000 );
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog( "デバッグ" + Environment.NewLine + "10000P", null, string.Empty );
	}
}
