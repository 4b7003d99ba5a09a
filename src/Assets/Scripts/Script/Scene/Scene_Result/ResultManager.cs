/*
 * Builds the result screen shown after a run. Init reads the play mode, the goal flag and the
 * new-record flag, then lays out sprites, buttons, texts and effects for one of three layouts: the
 * timed modes, endless, or challenge. It then starts timed animations, voices and unlock dialogs
 * through Invoke and iTween callbacks. The ranking button sets a PlayerPrefs flag, and the end of
 * Init stores the mode, goal, new-record and time values, so the next Init can rebuild the same
 * result from prefs without replaying the entrance effects. Endless runs also unlock rulers by
 * distance and show one unlock dialog at a time. OnDisable cancels pending invokes and ads and
 * stops sounds.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class ResultManager : StateBaseClass
{
    /// <summary>
    /// PlayerPrefs key holding the play mode's integer value, written at the end of Init and read
    /// back by InitDataFromRanking.
    /// </summary>
    public static string PREF_RESULT_MODE = "PREF_RESULT_MODE";

    /// <summary>
    /// Key prefix with girlType appended. A missing key reads as 1, so the first clear for that
    /// type shows normal clear words even on a new record; Init then writes 0, and later new
    /// records in the timed modes use newRecordWords.
    /// </summary>
    private const string PREF_FIRST_NEW_RECORD = "PREF_FIRST_NEW_RECORD";
    /// <summary>
    /// Keys for the last result's time text, goal flag, new-record flag and challenge best score,
    /// all written at the end of Init so a return from the ranking scene can show the same result
    /// again.
    /// </summary>
    private const string PREF_RESULT_NOW_SCORE = "PREF_RESULT_NOW_SCORE";
    private const string PREF_RESULT_GOAL_FLG = "PREF_RESULT_GOAL_FLG";
    private const string PREF_RESULT_NEW_RECORD_FLG = "PREF_RESULT_NEW_RECORD_FLG";
    private const string PREF_RESULT_CHALLENGE_BEST_SCORE = "PREF_RESULT_CHALLENGE_BEST_SCORE";
    /// <summary>
    /// Set to 1 by ClickRankingButton and reset to 0 near the end of Init. While it is 1, Init
    /// restores the saved result and skips the entrance animations, voices, tears and point
    /// counting.
    /// </summary>
    public static string PREF_RANKING_FROM_RESULT = "PREF_RANKING_FROM_RESULT";
    /// <summary>
    /// Key prefix with the endless clear-type index appended. It becomes 1 once that unlock dialog
    /// has been scheduled, so each dialog is shown at most once across sessions.
    /// </summary>
    public const string PREF_ENDLESS_CLEAR_OPEN_DIALOG = "PREF_ENDLESS_CLEAR_OPEN_DIALOG";

    //エンドレスリザルト
    [SerializeField]
    private TextMesh endlessNowScoreText;
    [SerializeField]
    private TextMesh endlessMaxScoreText;

    [SerializeField]
    private GameObject endlessResultObj;

    [SerializeField]
    private tk2dSpriteController resultSprite;                  // リザルトSprite
    [SerializeField]
    private tk2dSpriteController charaSprite;                   // 女の子Sprite
    [SerializeField]
    private TextMesh wordText;                                  // セリフ
    [SerializeField]
    private tk2dSpriteController rankingButton;
    [SerializeField]
    private tk2dSpriteController retryButton;
    [SerializeField]
    private tk2dSpriteController titleButton;
    [SerializeField]
    private tk2dSpriteController modeSelectButton;
    [SerializeField]
    private tk2dSpriteController rankingCircleButton;
    [SerializeField]
    private Transform leftUpButtonAnchor;
    [SerializeField]
    private Transform RightUpButtonAnchor;
    [SerializeField]
    private Transform leftDownButtonAnchor;
    [SerializeField]
    private Transform RightDownButtonAnchor;
    [SerializeField]
    private GameObject nowTimeObject;                           // 現在のタイムを格納するオブジェクト
    [SerializeField]
    private TextMesh nowTimeText;                               // 現在のタイムを表示するText
    [SerializeField]
    private GameObject bestTimeObject;                          // ベストタイムを格納するオブジェクト
    [SerializeField]
    private TextMesh bestTimeText;                              // ベストタイムを表示するText
    [SerializeField]
    private HeartListManager heartList;                         // 命
    [SerializeField]
    private Scene_Main sceneMain;
    [SerializeField]
    private ParticleSystem[] ConfettiEffect;

    public GameObject[] mConfettiEffect;

    [SerializeField]
    private TextMesh pointText;
    [SerializeField]
    private tk2dSpriteController checkSprite;
    [SerializeField]
    private ParticleSystem clearEffect;
    [SerializeField]
    private GameObject getPointBand;
    [SerializeField]
    private TextMesh getPointText;
    [SerializeField]
    private tk2dButtonController pointGetButton;
    [SerializeField]
    private tk2dSpriteController newRecordSprite;
    [SerializeField]
    private tk2dSpriteController bigNewRecordSprite;
    [SerializeField]
    private tk2dSpriteController[] namidaSprite;
    [SerializeField]
    private tk2dSpriteController lineButton;
    [SerializeField]
    private tk2dSpriteController twitterButton;
    [SerializeField]
    private GameObject buttonAnchor;

    /// <summary>
    /// Integer value of the current play mode. It is the row index into the three word tables and
    /// the suffix of the character texture names and of the first-new-record key.
    /// </summary>
    private int girlType;
    /// <summary>
    /// Rows are indexed by girlType, so the play mode's integer must fall within the six rows. Each
    /// row has three lines, picked by randomWordType 0–2, and the voice played uses the same index
    /// as the shown line.
    /// </summary>
    private string[][] clearWords = new string[][] {
        new string[] {
            "ホント助かったーー！",
            "優しいね、ありがとう！",
            "ありがとう！信じてたよ！"
        },
        new string[] {
            "サンキュー",
            "また、よろしく！",
            "ほんとに届けてくれたんだ"
        },
        new string[] {
            "ありがとうございます！",
            "助かりました。",
            "信じていました。"
        },
        new string[] {
            "来てくれるって信じてた",
            "届けてくれてありがと",
            "助かったよーー！！"
        },
        new string[] {
            "来てくれるって信じてた",
            "届けてくれてありがと",
            "助かったよーー！！"
        },
        new string[] {
            "･･････。",
            "･････。",
            "････。"
        }
    };
    /// <summary>
    /// Same layout as clearWords: a row per girlType and three lines per row, chosen by the same
    /// random index as the game-over voice.
    /// </summary>
    private string[][] gameOverWords = new string[][] {
        new string[] {
            "まだ？",
            "遅いよー！",
            "もういい。。。"
        },
        new string[] {
            "さいあく！ばか。。",
            "はぁぁ、、、さいってー",
            "もう他の男子から借りるよ！"
        },
        new string[] {
            "まだですか？",
            "最低です。。。",
            "いつ届きますか？"
        },
        new string[] {
            "わたしのこと嫌いなの？",
            "貸してって言ったのにー",
            "いつかしてくれるの！？"
        },
        new string[] {
            "わたしのこと嫌いなの？",
            "貸してって言ったのにー",
            "いつかしてくれるの！？"
        },
        new string[] {
            "････････････。",
            "･･･････････。",
            "･････････。"
        }
    };
    /// <summary>
    /// Only one line per row; Init always reads index 0.
    /// </summary>
    private string[][] newRecordWords = new string[][] {
        new string[] {
            "はやかったね！"
        },
        new string[] {
            "はや！"
        },
        new string[] {
            "はやいですね！"
        },
        new string[] {
            "はやかったね！"
        },
        new string[] {
            "はやかったね！"
        },
        new string[] {
            "･････････。"
        }
    };

    /// <summary>
    /// Index into GameSaveData.endlessClearType of the unlock whose dialog is scheduled, or -1 when
    /// none is pending. CheckEndlessRulerReleaseDialog sets it, and ShowEndlessRulerReleaseDialog
    /// reads it two seconds later.
    /// </summary>
    private int releaseRulerEndlessClearType = -1;

    #region " メソッド "
    // 初期化
    public override void Init()
    {
        // Runs first so that the play mode, now-time, goal and new-record flags are restored
        // before any of the branches below read them.
        if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 1)
        {
            InitDataFromRanking();
        }

        // Fills the endless score texts in every mode, although their parent object is only shown
        // in the endless layout.
        SetScoreText();

        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        // The native ad is deferred by 0.15 s through Invoke. If the state is left first,
        // OnDisable's HideNativeAd cancels it.
        Invoke("ShowNativeAd", 0.15f);

        girlType = (int)GameSaveData.GetPlayMode();

        // The check mark is shown, and pulses, only when this run set a new record; the endless
        // and challenge branches only move it.
        checkSprite.gameObject.SetActive(sceneMain.IsNewRecord());
        if (sceneMain.IsNewRecord())
            PlayCheckAnimation();

        newRecordSprite.gameObject.SetActive(sceneMain.IsNewRecord());

        // Default positions for the timed-mode layout. The endless branch moves the new-record
        // sprite again, and the challenge branch moves the check sprite.
        charaSprite.transform.SetLocalPositionY(-39.1f);
        newRecordSprite.transform.SetLocalPosition(145f, 478.1f, -0.1f);
        newRecordSprite.SetScale(0.8f, 0.8f);
        checkSprite.transform.SetLocalPosition(1.14f, 52f, -0.01f);

        // Both tear sprites start hidden. Only the EASY game-over path brings them back, one at a
        // time, through the tear animations.
        for (int i = 0; i < this.namidaSprite.Length; i++)
            this.namidaSprite[i].gameObject.SetActive(false);

        // Layout for every mode other than endless and challenge: result banner, best time,
        // ranking, retry, title and mode-select buttons, and no share buttons.
        if (GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS && GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE)
        {
            endlessResultObj.SetActive(false);

            resultSprite.gameObject.SetActive(true);
            heartList.gameObject.SetActive(false);

            // ベストタイムを設定
            double bestTime = GameSaveData.GetBestTime(GameSaveData.GetPlayMode());
            // The mm:ss format drops hours, so anything over 3599 s (59:59) would wrap. Such
            // values show as zeros instead.
            if (bestTime > 3599)
            {
                this.bestTimeText.text = "00:00.00";
            }
            else
            {
                System.DateTime clearTime = new System.DateTime(0);
                // A DateTime at tick 0 plus the rounded milliseconds turns seconds into a clock
                // value. For example, 83.456 s becomes 83456 ms, which formats as "01:23.45"
                // because ff truncates to hundredths.
                System.DateTime bestTimeDateTime = clearTime.AddMilliseconds(Math.Round(GameSaveData.GetBestTime(GameSaveData.GetPlayMode()) * 1000));
                this.bestTimeText.text = bestTimeDateTime.ToString("mm:ss.ff");
            }

            // ベストタイムを表示
            this.bestTimeObject.SetActive(true);

            //ランキングを表示
            
            rankingButton.TextureName = "btn_ranking_5";
            rankingButton.gameObject.SetActive(true);

            //リトライボタン表示
            
            retryButton.transform.localPosition = retryButton.transform.localPosition = new Vector3(199.6f, -424.2f, 0);
            retryButton.TextureName = "btn_retry_1";
            retryButton.gameObject.SetActive(true);

            //TITLEボタン表示
            titleButton.transform.localPosition = new Vector3(50.2f, -425.0f, 0);
            titleButton.gameObject.SetActive(true);

            lineButton.gameObject.SetActive(false);     // Lineボタン非表示
            twitterButton.gameObject.SetActive(false);  // Twitterボタン非表示
            // The button row moves 23 units right when the share buttons are hidden; the endless
            // layout puts it back at 0.
            this.buttonAnchor.transform.SetLocalPositionX(23f);

            // クリア時
            if (PlayerManager.Instance.IsGoal())
                {
                    //モード選択ボタン表示
                
                    modeSelectButton.gameObject.SetActive(true);

                    //ランキングボタン（丸）非表示

                    rankingCircleButton.gameObject.SetActive(false);

                    // 現在タイムを表示
                    
                    this.nowTimeText.text = this.sceneMain.GetNowTime();

                    // 現在のタイムを表示
                
                    this.nowTimeObject.SetActive(true);

                    // 新しい定規を解禁する
                    if (!GameSaveData.IsMainModeClear(GameSaveData.GetPlayMode()))
                    {
                        // Marking the mode cleared before scheduling the dialog means the ruler
                        // dialog appears only on the first clear of that mode. The 3.5 s delay
                        // lets the result banner animation play first.
                        GameSaveData.SetMainModeClear(GameSaveData.GetPlayMode(), true);

                        // 解禁ダイアログ
                        Invoke("ShowRulerReleaseDialog", 3.5f);
                    }
                }
                    // ゲームオーバー時
                else
                {
                    //モード選択ボタン表示
                
                    modeSelectButton.gameObject.SetActive(true);

                    // ランキングボタン（丸）非表示
                    
                    rankingCircleButton.gameObject.SetActive(false);

                    // 現在タイムを非表示
                
                    this.nowTimeObject.SetActive(false);

                    // The tears start only on a fresh EASY game over, at 1.5 s and 2 s. Each then
                    // repeats itself until the pending invokes are cancelled.
                    if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                    {
                        if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.EASY)
                        {
                            Invoke("PlayTearAnimationLeft", 1.5f);
                            Invoke("PlayTearAnimationRight", 2f);
                        }
                    }
                }
        }
        else if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS)
        {
            // Endless layout: the score panel and share buttons are shown, while the banner,
            // hearts, times and every navigation button are hidden.
            endlessResultObj.SetActive(true);

            resultSprite.gameObject.SetActive(false);
            heartList.gameObject.SetActive(false);

            // The ranking button is moved into the title button's slot but stays inactive in this
            // layout.
            this.rankingButton.transform.localPosition = new Vector3(50.2f, -425.0f, 0);
            this.rankingButton.gameObject.SetActive(false);
            this.retryButton.gameObject.SetActive(false);
            this.titleButton.gameObject.SetActive(false);
            this.modeSelectButton.gameObject.SetActive(false);
            this.rankingCircleButton.gameObject.SetActive(false);

            this.lineButton.gameObject.SetActive(true);     // Lineボタン表示
            this.twitterButton.gameObject.SetActive(true);  // Twitterボタン表示
            this.buttonAnchor.transform.SetLocalPositionX(0f);

            this.nowTimeObject.SetActive(false);
            this.bestTimeObject.SetActive(false);

            this.newRecordSprite.transform.SetLocalPosition(-246.9f, -148.7f, -0.1f);
            this.newRecordSprite.SetScale(1f, 1f);
            this.checkSprite.transform.SetLocalPosition(1.14f, 52f, -0.01f);

            // On a fresh arrival, the earned-points band slides through and the point total counts
            // up, with the big new-record banner at 2.5 s. Coming back from ranking shows the
            // final total at once.
            if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
            {
                PlayGetPointAnimation();
                StartCoroutine(PlayPointAnimation());

                if (sceneMain.IsNewRecord())
                    Invoke("PlayBigNewRecord", 2.5f);
            }
            else
            {
                pointText.text = GameSaveData.GetRulerPoint().ToString();
            }

            //区間クリア
            for (int i = 0; i < GameSaveData.endlessClearType.Length; i++)
            {
                // Each threshold not yet cleared is marked cleared, and its ruler opened in the
                // NORMAL colour, once the endless max score reaches its clearDistance. For
                // example, a max score of 500 would unlock a threshold of 300 but not one of 600.
                // Several thresholds can unlock in one pass.
                if (!GameSaveData.IsEndlessClear(i) && GameSaveData.GetEndlessMaxScore() >= GameSaveData.endlessClearType[i].clearDistance)
                {
                    //解禁
                    GameSaveData.SetEndlessClear(i, true);
                    GameSaveData.OpenRuler(GameSaveData.endlessClearType[i].releaseRulerNo, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
                }
            }

            // Schedules the first unlock dialog not yet shown. Because the pref check lives inside
            // that method, earlier unlocks whose dialog never opened are also picked up here.
            CheckEndlessRulerReleaseDialog();
        }
        else if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE)
        {
            endlessResultObj.SetActive(false);

            resultSprite.gameObject.SetActive(true);
            heartList.gameObject.SetActive(true);

            // A fresh result shows the challenge record from the network singleton. After a
            // ranking round trip it shows the string saved at the end of the previous Init, or
            // "00:00.00" if none was saved.
            if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                bestTimeText.text = NiftyNetwork.Instance.GetNowChallengeRecord();
            else
                bestTimeText.text = PlayerPrefs.GetString(PREF_RESULT_CHALLENGE_BEST_SCORE, "00:00.00");

            // ベストタイムを表示
            this.bestTimeObject.SetActive(true);

            //ランキングを表示

            rankingButton.transform.localPosition = new Vector3(this.RightUpButtonAnchor.localPosition.x, this.RightUpButtonAnchor.localPosition.y, this.RightUpButtonAnchor.localPosition.z);
            rankingButton.TextureName = "btn_ranking_0";
            rankingButton.gameObject.SetActive(true);

            //リトライボタン表示
            retryButton.transform.localPosition = retryButton.transform.localPosition = new Vector3(199.6f, -424.2f, 0);
            retryButton.TextureName = "btn_retry_1";
            retryButton.gameObject.SetActive(true);

            //TITLEボタン表示
            titleButton.transform.localPosition = new Vector3(50.2f, -425.0f, 0);
            titleButton.gameObject.SetActive(true);

            modeSelectButton.gameObject.SetActive(false);
            rankingCircleButton.gameObject.SetActive(false);

            lineButton.gameObject.SetActive(false);     // Lineボタン非表示
            twitterButton.gameObject.SetActive(false);  // Twitterボタン非表示
            this.buttonAnchor.transform.SetLocalPositionX(23f);

            // The challenge layout places the check mark to the left of where the other layouts
            // put it.
            this.checkSprite.transform.SetLocalPosition(-90f, 48.4f, -0.01f);

            // クリア時
            if (PlayerManager.Instance.IsGoal())
            {
                // 現在タイムを表示

                this.nowTimeText.text = this.sceneMain.GetNowTime();

                // 現在のタイムを表示

                this.nowTimeObject.SetActive(true);
                // The heart list sits higher (y 348) when the time row is shown on a clear, and
                // lower (y 452) on a game over.
                this.heartList.transform.SetLocalPositionY(348f);

                // The big new-record banner appears at 3 s, only on a fresh challenge clear that
                // set a record.
                if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0 && this.sceneMain.IsNewRecord())
                    Invoke("PlayBigNewRecord", 3f);
            }
                // ゲームオーバー時
            else
            {
                // 現在タイムを非表示
                this.nowTimeObject.SetActive(false);
                this.nowTimeObject.SetActive(false);
                this.heartList.transform.SetLocalPositionY(452f);
            }
        }

        // The int overload of Random.Range excludes its maximum, so this yields 0, 1 or 2,
        // matching the three lines per word row and the three voice cases.
        int randomWordType = UnityEngine.Random.Range(0, 3);
        
        // リザルト
        if (PlayerManager.Instance.IsGoal())
        {
            this.resultSprite.TextureName = "clear";

            // クリア時
            if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                PlayResultAnimation(true);

            // クリア時Sprite
                this.charaSprite.TextureName = "clear_girl_" + girlType;

            // クリア時エフェクト
            for (int i = 0; i < ConfettiEffect.Length; i++)
            {
                ConfettiEffect[i].gameObject.SetActive(true);
            }
            this.clearEffect.gameObject.SetActive(true);

            // 文字列
            if (!this.sceneMain.IsNewRecord() || GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS || GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE || PlayerPrefs.GetInt(PREF_FIRST_NEW_RECORD + girlType, 1) == 1)
            {
                this.wordText.text = this.clearWords[girlType][randomWordType];

                if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                {
                    switch (randomWordType)
                    {
                        // クリア時ボイス
                        case 0: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.CLEAR_0); break;
                        case 1: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.CLEAR_1); break;
                        case 2: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.CLEAR_2); break;
                    }
                }

                // After this, a later new record in a timed mode for the same girlType falls to
                // the branch below instead of the normal clear words.
                PlayerPrefs.SetInt(PREF_FIRST_NEW_RECORD + girlType, 0);
            }
            else if ((this.sceneMain.IsNewRecord() && GameSaveData.GetPlayMode() == GameSaveData.PlayMode.EASY) || (this.sceneMain.IsNewRecord() && GameSaveData.GetPlayMode() == GameSaveData.PlayMode.NORMAL) || (this.sceneMain.IsNewRecord() && GameSaveData.GetPlayMode() == GameSaveData.PlayMode.HARD) || (this.sceneMain.IsNewRecord() && GameSaveData.GetPlayMode() == GameSaveData.PlayMode.VERY_HARD) || PlayerPrefs.GetInt(PREF_FIRST_NEW_RECORD + girlType, 1) == 0)
            {
                this.wordText.text = this.newRecordWords[girlType][0];

                    // 新記録タイムを出した時ボイス
                if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                {
                    SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.NEW_RECORD);

                    // The big new-record banner arrives at 3 s, after the result banner has risen
                    // and shortly before it starts to fade.
                    Invoke("PlayBigNewRecord", 3.0f);
                }
            }

            // The review prompt is considered only on clears, never on a game over.
            ShowReviewDialog();
        }
        // ゲームオーバー
        else
        {
            this.resultSprite.TextureName = "gameover";

            // ゲームオーバー時
            if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
                PlayResultAnimation(false);

            // ゲームオーバー時Sprite
            this.charaSprite.TextureName = "gameover_girl_" + girlType;

            // On a game over the line and the game-over voice share the same random index, just as
            // on a clear.
            this.wordText.text = this.gameOverWords[girlType][randomWordType];

            if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0)
            {
                switch (randomWordType)
                {
                    // ゲームオーバー時ボイス
                    case 0: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.GAMEOVER_0); break;
                    case 1: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.GAMEOVER_1); break;
                    case 2: SingletonCustom<GirlVoiceManager>.Instance.Play(GameSaveData.GetPlayMode(), GirlVoiceManager.VOICE_INDEX.GAMEOVER_2); break;
                }
            }
        }

        // Coming back from ranking skips PlayResultAnimation, so the banner is hidden rather than
        // left in whatever state it was in.
        if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 1)
        {
            resultSprite.gameObject.SetActive(false);
        }

        // This has to come after every read of the flag in this Init. PlayResultAnimation, the
        // voice switches and ShowReviewDialog all read it above.
        PlayerPrefs.SetInt(PREF_RANKING_FROM_RESULT, 0);

        // Saves what InitDataFromRanking and the challenge branch read back later. Endless mode
        // saves no time text, because its scores come from GameSaveData.
        if (GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS)
        {
            if (GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE)
            {
                PlayerPrefs.SetString(PREF_RESULT_NOW_SCORE, nowTimeText.text);
            }
            else
            {
                PlayerPrefs.SetString(PREF_RESULT_CHALLENGE_BEST_SCORE, NiftyNetwork.Instance.GetNowChallengeRecord());
                PlayerPrefs.SetString(PREF_RESULT_NOW_SCORE, nowTimeText.text);
            }
        }

        // The booleans are stored as 1 or 0 through Convert.ToInt32 and turned back with
        // Convert.ToBoolean in InitDataFromRanking.
        PlayerPrefs.SetInt(PREF_RESULT_MODE, (int)GameSaveData.GetPlayMode());
        PlayerPrefs.SetInt(PREF_RESULT_GOAL_FLG, System.Convert.ToInt32(PlayerManager.Instance.IsGoal()));
        PlayerPrefs.SetInt(PREF_RESULT_NEW_RECORD_FLG, System.Convert.ToInt32(this.sceneMain.IsNewRecord()));
    }

    // 毎フレーム処理
    private void Update()
    {
        // Calls the base Update so the state machine's per-frame work still runs before this
        // screen's own checks.
        base.Update();

        // Checked every frame, so the point-get button appears or disappears as soon as a rewarded
        // video becomes available or not.
        pointGetButton.gameObject.SetActive(AdManager.Instance.IsVideoAdsEffectively());

        // バックボタン
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickTitleButton();
        }
    }

    private void OnDisable()
    {
        // Hides both native ad slots. It also calls CancelInvoke, which drops the deferred
        // ShowNativeAd if it has not fired yet.
        HideNativeAd();

        clearEffect.gameObject.SetActive(false);

        // Stops every pending Invoke: the repeating tears, delayed unlock dialogs, the big
        // new-record banner and its sound effect.
        base.CancelInvoke();

        // Stops sound effects that may still be playing when the screen is left mid-animation.
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);
        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.NEW_RECORD);
    }

    // 新しい定規通知ダイアログを表示
    private void ShowRulerReleaseDialog()
    {
        // Only the four listed modes have names. Any other mode leaves the mode name empty and
        // keeps the generic ruler name.
        string modeName = string.Empty;
        // 解禁定規名
        string rulerName = "新しい定規";

        switch (GameSaveData.GetPlayMode())
        {
            case GameSaveData.PlayMode.EASY: modeName = "初級"; rulerName = "メタル定規"; break;
            case GameSaveData.PlayMode.NORMAL: modeName = "中級"; rulerName = "メタル三角定規"; break;
            case GameSaveData.PlayMode.HARD: modeName = "上級"; rulerName = "メタル分度器"; break;
            case GameSaveData.PlayMode.VERY_HARD: modeName = "激ムズ"; rulerName = "ゴールド定規"; break;
        }

        // Opens a plain dialog with no callback; unlike the endless dialog, nothing is chained
        // after it.
        SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(modeName + "モードクリア！" + Environment.NewLine + Environment.NewLine + rulerName + "を" + Environment.NewLine + "ゲット！");
    }

    private void ShowEndlessRulerReleaseDialog()
    {
        string modeName = string.Empty;
        // 解禁定規名
        string rulerName = "新しい定規";

        // The dialog heading is the threshold's clearDistance followed by "cm".
        modeName = GameSaveData.endlessClearType[releaseRulerEndlessClearType].clearDistance.ToString();

        // Only clear types 0 and 1 have specific ruler names; higher indices show the generic
        // name.
        if (releaseRulerEndlessClearType == 0)
            rulerName = "ネコ定規";
        else if (releaseRulerEndlessClearType == 1)
            rulerName = "雲定規";

        // Passes this object and the name CompleteEndlessRulerReleaseDialog, which re-runs the
        // unlock check. That check is the only route by which a second pending unlock dialog gets
        // scheduled.
        SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(modeName + "cm到達！" + Environment.NewLine + Environment.NewLine + rulerName + "を" + Environment.NewLine + "ゲット！", gameObject, "CompleteEndlessRulerReleaseDialog");
    }

    private void CheckEndlessRulerReleaseDialog()
    {
        // Reset first, so -1 means nothing is pending whenever no cleared index still lacks its
        // dialog.
        releaseRulerEndlessClearType = -1;

        for (int i = 0; i < GameSaveData.endlessClearType.Length; i++)
        {
            // Picks the lowest cleared index whose dialog flag is still 0. For example, if 0 and 1
            // were both just unlocked, the first call schedules 0, the callback after that dialog
            // schedules 1, and a third call finds nothing.
            if (GameSaveData.IsEndlessClear(i) && PlayerPrefs.GetInt(PREF_ENDLESS_CLEAR_OPEN_DIALOG + i, 0) == 0)
            {
                // The flag is written when the dialog is scheduled, not when it is shown. If the
                // state is disabled within the 2 s delay, that dialog is skipped for good.
                PlayerPrefs.SetInt(PREF_ENDLESS_CLEAR_OPEN_DIALOG + i, 1);
                releaseRulerEndlessClearType = i;
                Invoke("ShowEndlessRulerReleaseDialog", 2.0f);

                // Stops after one match so only one dialog is pending at a time.
                break;
            }
        }
    }

    private void CompleteEndlessRulerReleaseDialog()
    {
        // Re-running the check after each endless unlock dialog shows the remaining unlocks one by
        // one.
        CheckEndlessRulerReleaseDialog();
    }

    private void ShowNativeAd()
    {
        // Native ad slot 2 is used for the endless layout and slot 1 for every other mode.
        if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS)
            AdManager.Instance.ShowNativeAd(2, true);
        else
            AdManager.Instance.ShowNativeAd(1, true);
    }

    private void HideNativeAd()
    {
        // Also cancels every other pending Invoke on this component, not only the deferred ad.
        this.CancelInvoke();
        AdManager.Instance.ShowNativeAd(1, false);
        AdManager.Instance.ShowNativeAd(2, false);
    }

    public void SetScoreText()
    {
        // Both values are plain integers from GameSaveData, shown without a unit.
        endlessNowScoreText.text = GameSaveData.GetEndlessNowScore().ToString();
        endlessMaxScoreText.text = GameSaveData.GetEndlessMaxScore().ToString();
    }

    /// <summary>
    /// ランキングから
    /// </summary>
    public void InitDataFromRanking()
    {
        // Uses the saved mode rather than the current one to decide whether to restore the time
        // text. Challenge results keep the time as it stands.
        if (PlayerPrefs.GetInt(PREF_RESULT_MODE, 0) != (int)GameSaveData.PlayMode.CHALLENGE)
            sceneMain.SetNowTime(PlayerPrefs.GetString(PREF_RESULT_NOW_SCORE, "00:00.00"));

        // The play mode is restored before Init reads it, so every branch below sees the saved
        // mode.
        GameSaveData.SetPlayMode((GameSaveData.PlayMode)PlayerPrefs.GetInt(PREF_RESULT_MODE, 0));
        // Missing keys read 0, so with no saved result both flags come back false.
        sceneMain.SetNewRecordFlg(System.Convert.ToBoolean(PlayerPrefs.GetInt(PREF_RESULT_NEW_RECORD_FLG, 0)));
        PlayerManager.Instance.SetGoalFlg(System.Convert.ToBoolean(PlayerPrefs.GetInt(PREF_RESULT_GOAL_FLG, 0)));
    }

    /// <summary>
    /// TitleButtonを押した時
    /// </summary>
    public void ClickTitleButton()
    {
        // フェード中は無効
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // タイトルへ
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);

        // Resets the area clear count and forces a write to storage before leaving for the title.
        PlayerPrefs.SetInt("AREA_CLEAR_NUM", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// RetryButtonを押した時
    /// </summary>
    public void ClickRetryButton()
    {
        // フェード中は無効
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // Clears the challenge start flag before loading the main scene for a retry.
        Scene_Main.SetChallengeStartFlg(false);

        // メインへ
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, false, false, LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);
    }

    /// <summary>
    /// ModeSelectButtonを押した時
    /// </summary>
    public void ClickModeSelectButton()
    {
        // フェード中は無効
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // モード選択へ
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MODE_SELECT, false, false, LoadingManager.FADE_TYPE.OUT);
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);

        PlayerPrefs.SetInt("AREA_CLEAR_NUM", 0);
        PlayerPrefs.Save();

        // Switches to the title music here, because the mode-select scene is reached with that
        // track.
        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 0.4f, 1f);
    }

    /// <summary>
    /// RankingButtonを押した時
    /// </summary>
    public void ClickRankingButton()
    {
        // フェード中は無効
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // Preselects the ranking for the mode just played.
        GameSaveData.SetSelectRanking(GameSaveData.GetPlayMode());

        // Ranking
        SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING, false, false, LoadingManager.FADE_TYPE.OUT);

        // Set after the scene change is requested. The next Init of this state reads it and
        // rebuilds the saved result instead of using the finished run.
        PlayerPrefs.SetInt(PREF_RANKING_FROM_RESULT, 1);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.TITLE, true, 0f, 0.4f, 1f);
    }

    public void ClickPointGetButton()
    {
        // フェード中は無効
        if (SingletonCustom<SceneManager>.Instance.GetFadeFlg())
        {
            return;
        }

        // Starts a rewarded video with a false argument; any points granted are handled outside
        // this class.
        AdManager.Instance.PlayVideoAd(false);

        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
    }

    private void ClickLineButton()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        // Shares a fixed promotional message with the app name, a tagline and a store link. The
        // run's score is not included.
        AdManager.Instance.ShowShareLine("アプリ「ねぇ、かして。」" + Environment.NewLine + Environment.NewLine + "定規を弾いて、跳ばして、彼女のもとへ届けよう！" + Environment.NewLine + "アプリURL : https://play.google.com/store/apps/details?id=com.example.rulergame");
    }

    private void ClickTwitterButton()
    {
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);

        // Same fixed message as the other share button, sent through the other sharing service.
        AdManager.Instance.ShowShareTwitter("アプリ「ねぇ、かして。」" + Environment.NewLine + Environment.NewLine + "定規を弾いて、跳ばして、彼女のもとへ届けよう！" + Environment.NewLine + "アプリURL : https://play.google.com/store/apps/details?id=com.example.rulergame");
    }

    private void PlayGetPointAnimation()
    {
        // Places the band off-screen to the right. The earned points use integer division by 10,
        // so a score of 257 shows "25P 獲得！".
        getPointBand.transform.SetLocalPositionX(800f);
        getPointText.text = (GameSaveData.GetEndlessNowScore()/10).ToString() + "P 獲得！";
        // The band slides in between 0.5 s and 1.0 s, then leaves to x -800 between 2.0 s and 2.5
        // s; both tweens are queued at once with different delays.
        iTween.MoveTo(getPointBand, iTween.Hash("x", 0f, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(getPointBand, iTween.Hash("x", -800f, "time", 0.5f, "delay", 2f, "islocal", true, "easetype", iTween.EaseType.easeInCubic));
    }

    private IEnumerator PlayPointAnimation()
    {
        // Assumes the stored point total already includes this run's points, and counts up to it
        // from that total minus the earned points.
        int nowPoint = GameSaveData.GetRulerPoint() - GameSaveData.GetEndlessNowScore()/10;
        pointText.text = nowPoint.ToString();

        // For example, with a total of 100 and a score of 257, the counter starts at 75 and
        // reaches 100 after 25 steps. Each step waits at least 0.01 s, so in practice about one
        // frame per step.
        for(int i=0;i<GameSaveData.GetEndlessNowScore()/10;i++)
        {
            nowPoint++;
            pointText.text = nowPoint.ToString();

            yield return new WaitForSeconds(0.01f);
        }

        yield break;
    }

    private void PlayCheckAnimation()
    {
        // Resets the scale before starting the pulse, so each pulse runs from exactly 1.
        checkSprite.transform.localScale = Vector3.one;
        OnCompleteCheckScaleUp();
    }

    private void OnCompleteCheckScaleUp()
    {
        // Scales up to 1.1 over 1 s, then its oncomplete starts the scale-down, whose oncomplete
        // calls this again. The loop runs for as long as the tweens are not stopped.
        iTween.ScaleTo(checkSprite.gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleDown", "oncompletetarget", this.gameObject));
    }

    private void OnCompleteCheckScaleDown()
    {
        iTween.ScaleTo(checkSprite.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 1.0f, "easetype", iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleUp", "oncompletetarget", this.gameObject));
    }

    // リザルト表示演出
    private void PlayResultAnimation(bool _isClear)
    {
        // Starts fully transparent, so the fade tweens below fully control when the banner is
        // visible.
        this.resultSprite.ColorA = 0f;

        if (_isClear)
        {
            this.resultSprite.transform.SetLocalPositionY(-240f);

            // On a clear the banner rises from y -240 to -100 between 0.5 s and 1.5 s with an
            // overshoot ease, and stays there while it fades out.
            iTween.MoveTo(this.resultSprite.gameObject, iTween.Hash("y", -100.0f, "time", 1.0f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBackPowerful));

            Invoke("PlayClearSE", 0.5f);
        }
        else
        {
            // On a game over the banner starts above its resting point and drops to -100.
            this.resultSprite.transform.SetLocalPositionY(40f);

            iTween.MoveTo(this.resultSprite.gameObject, iTween.Hash("y", -100.0f, "time", 1.0f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
            // At 3.0 s it moves on down to -240 over 1 s, alongside the fade-out.
            iTween.MoveTo(this.resultSprite.gameObject, iTween.Hash("y", -240f, "time", 1f, "delay", 3.0f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));

            Invoke("PlayGameOverSE", 0.5f);
        }

        // In both cases the banner fades in between 0.5 s and 1.0 s and fades out between 3.0 s
        // and 3.5 s, so it is gone after about 3.5 s.
        iTween.ValueTo(this.resultSprite.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeResultSprite", "onupdatetarget", this.gameObject));
        iTween.ValueTo(this.resultSprite.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "delay", 3.0f, "easetype", iTween.EaseType.linear, "onupdate", "FadeResultSprite", "onupdatetarget", this.gameObject));
    }

    // 引数フォーマットに沿ってないといけない
    // リザルト演出更新
    private void FadeResultSprite(float _value)
    {
        // Receives each intermediate value from the ValueTo tweens and applies it as the banner's
        // alpha.
        this.resultSprite.ColorA = _value;
    }

    // クリア時のSE
    private void PlayClearSE()
    {    }

    // ゲームオーバー時のSE
    private void PlayGameOverSE()
    {    }

    // BigNewRecord
    private void PlayBigNewRecord()
    {
        // The new-record sound plays 0.5 s in, while the banner is still sliding.
        Invoke("PlayNewRecordSE", 0.5f);

        this.bigNewRecordSprite.ColorA = 0f;
        // Starts transparent and off to the right, so it slides in from x 600.
        this.bigNewRecordSprite.transform.SetLocalPositionX(600f);

        if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS)
        {
            this.bigNewRecordSprite.transform.SetLocalPositionY(-70f);
        }
        else
        {
            this.bigNewRecordSprite.transform.SetLocalPositionY(-70f);
        }

        // Slides to the centre in 1 s, then from 1.5 s to 2.5 s moves on to x -600. It fades in
        // over the first 0.5 s and out from 1.5 s to 2.0 s.
        iTween.MoveTo(this.bigNewRecordSprite.gameObject, iTween.Hash("x", 0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(this.bigNewRecordSprite.gameObject, iTween.Hash("x", -600f, "time", 1f, "delay", 1.5f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));

        iTween.ValueTo(this.bigNewRecordSprite.gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeBigNewRecordSprite", "onupdatetarget", this.gameObject));
        iTween.ValueTo(this.bigNewRecordSprite.gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.5f, "delay", 1.5f, "easetype", iTween.EaseType.linear, "onupdate", "FadeBigNewRecordSprite", "onupdatetarget", this.gameObject));
    }

    private void FadeBigNewRecordSprite(float _value)
    {
        // Applies the ValueTo tween's current value as the banner's alpha.
        this.bigNewRecordSprite.ColorA = _value;
    }

    private void PlayNewRecordSE()
    {
        // Played through Invoke. OnDisable also stops this sound, in case the screen is left while
        // it plays.
        SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.NEW_RECORD);
    }

    // 涙演出
    private void PlayTearAnimationLeft()
    {
        // Each run restarts from a fixed point with full alpha, so the tear is reset before
        // falling again.
        this.namidaSprite[0].transform.SetLocalPosition(-133.6f, 163.9f, -0.1f);
        this.namidaSprite[0].ColorA = 1f;
        this.namidaSprite[0].gameObject.SetActive(true);

        // Over 1.5 s the tear falls 170 units while drifting 139.2 units sideways with an ease-in,
        // giving a curved path.
        iTween.MoveBy(this.namidaSprite[0].gameObject, iTween.Hash("y", -170f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveAdd(this.namidaSprite[0].gameObject, iTween.Hash("x", 139.2f, "time", 1.5f, "easetype", iTween.EaseType.easeInQuad));

        // Fades out between 1.1 s and 1.3 s, before the 1.5 s movement ends.
        iTween.ValueTo(this.namidaSprite[0].gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "delay", 1.1f, "easetype", iTween.EaseType.linear, "onupdate", "FadeTearSprite0", "onupdatetarget", this.gameObject));
        
        // Re-invokes itself every 4.5 s until OnDisable cancels pending invokes. The right tear
        // repeats every 4 s, so the two drift out of step.
        Invoke("PlayTearAnimationLeft", 4.5f);
    }

    private void PlayTearAnimationRight()
    {
        // Mirror of the left tear, starting on the other side with its own reset position and full
        // alpha.
        this.namidaSprite[1].transform.SetLocalPosition(123.7f, 163.9f, -0.1f);
        this.namidaSprite[1].ColorA = 1f;
        this.namidaSprite[1].gameObject.SetActive(true);

        iTween.MoveBy(this.namidaSprite[1].gameObject, iTween.Hash("y", -170f, "time", 1.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveAdd(this.namidaSprite[1].gameObject, iTween.Hash("x", -127.8f, "time", 1.5f, "easetype", iTween.EaseType.easeInQuad));

        iTween.ValueTo(this.namidaSprite[1].gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.2f, "delay", 1.1f, "easetype", iTween.EaseType.linear, "onupdate", "FadeTearSprite1", "onupdatetarget", this.gameObject));

        // Repeats every 4 s until the pending invokes are cancelled.
        Invoke("PlayTearAnimationRight", 4f);
    }

    private void FadeTearSprite0(float _value)
    {
        // Applies the fade value from the left tear's ValueTo as its alpha.
        this.namidaSprite[0].ColorA = _value;
    }

    private void FadeTearSprite1(float _value)
    {
        // Applies the fade value from the right tear's ValueTo as its alpha.
        this.namidaSprite[1].ColorA = _value;
    }

    // ReviewDialogの表示を行う
    private void ShowReviewDialog()
    {
        // Runs only on a fresh clear while the review flag key reads 0; a missing key reads 0.
        if (PlayerPrefs.GetInt(PREF_RANKING_FROM_RESULT, 0) == 0 && PlayerPrefs.GetInt("SAVE_REVIEW_FLG" + 1) == 0)
        {
            // The clear counter is incremented and saved immediately, so the count survives even
            // if the app closes right after.
            PlayerPrefs.SetInt("SAVE_CHALLENGE_REVIEW_COUNT" + 1, PlayerPrefs.GetInt("SAVE_CHALLENGE_REVIEW_COUNT" + 1) + 1);
            PlayerPrefs.Save();

            // The review prompt opens on the 1st counted clear and on every count divisible by 3
            // (3, 6, 9, and so on).
            if (PlayerPrefs.GetInt("SAVE_CHALLENGE_REVIEW_COUNT" + 1) == 1 || PlayerPrefs.GetInt("SAVE_CHALLENGE_REVIEW_COUNT" + 1) % 3 == 0)
                AdManager.Instance.ShowReview();
        }
    }
    #endregion
}
