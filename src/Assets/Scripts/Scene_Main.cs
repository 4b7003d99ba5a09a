/*
 * Runs the main play scene as a state machine on StateBaseClass. Init sets up ads, cameras, the UI
 * for the play mode and the stopwatch, which starts from zero or resumes from a saved time.
 * StateCreateStage then leads either to the start direction or straight to StateCheckGameEnd.
 * StateCheckGameEnd polls PlayerManager until the game ends, stops the stopwatch, and then either
 * offers a video-ad continue or schedules the result fades. StateResult runs behind the fade and
 * records best times or scores, unlocks reward rulers and sends rankings. PlayerPrefs flags carry
 * the challenge-restart and continue state across scene reloads.
 */
using UnityEngine;
using System.Collections;
using System;

//----------------------------
// メインシーン制御クラスクラス
//----------------------------
public class Scene_Main : StateBaseClass {
	///======================================
	///   列挙型
	///======================================
	private enum RetryType {
		/// <summary>
		/// Stored in retryType before a retry request is sent. On a failed reply CallbackRetryTime
		/// refunds a heart only for HEART; POINT has no refund step.
		/// </summary>
		HEART,
		POINT,
	}
	/// <summary>
	/// Ruler numbers passed to GameSaveData.OpenRuler when a run of the matching difficulty reaches
	/// the goal.
	/// </summary>
	private enum REWARD_RULER_NO{
		EASY		=	14,
		NORMAL		=	15,
		HARD		=	16,
		VERY_HARD	=	19,
	}

	///======================================
	///   定数
	///======================================
	public const string CHALLENGE_RESTART_FLG	=	"CHALLENGE_RESTART_FLG";
	/// <summary>
	/// PlayerPrefs key. It is set to 1 after a continue through a video ad and reset to 0 on a
	/// fresh start. While it is 1, the next game end goes straight to the result, so each run gets
	/// at most one continue.
	/// </summary>
	public static string PREF_CONTINUE_VIDEO_AD	=	"PREF_CONTINUE_VIDEO_AD";
	/// <summary>
	/// _StageRetry waits until at least this many real seconds have passed since connectStartTime
	/// before it reloads the scene.
	/// </summary>
	private const float MIN_CONNECTING_TIME		=	2f;
	
	/// <summary>
	/// Init applies the first Y value in challenge mode and the second in every other mode.
	/// </summary>
	private const float NOWTIME_POS_CHALLENGE		=	478f;        // 経過時間の位置
	private const float NOWTIME_POS_NOT_CHALLENGE	=	582f;        // 経過時間の位置
	
	///======================================
	///    Public変数
	///======================================
	public Camera m3DCamera;					// 背景用カメラ
	public Camera mEffectCamera;				// エフェクトカメラ
	public PauseMenuManager mMenuObject;		// メニューオブジェクト
	public ResultManager mResultObject;			// リザルトオブジェクト
	public Main3DObjectManger Main3DObjectManger;			// 3Dオブジェクトマネージャー
	public StartDirection mStartDirection;		// スタートオブジェクト
	public tk2dButtonController mPauseBtn;						//  メニューボタンパーツ
	public static bool mEndlessFlg;												//  エンドレスモードフラグ
	public StageManager stageManager;
	public GameObject screenObject;
	public GameObject mHelpObject;
	public GameObject mHelpFade;
	/// <summary>
	/// Full-screen fade overlay. Its alpha is driven by iTween through SetValueFade, and it stays
	/// inactive at alpha 0 outside the result transition.
	/// </summary>
	[SerializeField] private tk2dSpriteController fadeSprite;
	[SerializeField] private TextMesh bestTimeText;		        // ベストタイム表示
	[SerializeField] private TextMesh nowTimeText;		        // 経過時間表示
	[SerializeField] private GameObject nowTimeObject;          // 経過時間表示のオブジェのルート
	[SerializeField] private HeartListManager mainHeartList;	// メイン画面のハートリスト
	[SerializeField] private HeartListManager resultHeartList;	// リザルト画面のハートリスト
	[SerializeField] private GameObject challengeLimitTimeObj;	// チャレンジモードの挑戦可能期限
	[SerializeField] private TextMesh challengeLimitTimeText;	// チャレンジモードの挑戦可能期限
	
	///======================================
	/// プライベート変数
	///======================================
	private bool mGameEndFlg = false;				// ゲーム終了フラグ
	/// <summary>
	/// Screen-sized texture created in Init and handed by ref to ScreenShotManager.Shot for every
	/// capture.
	/// </summary>
	private Texture2D mScreenShotTex;
	/// <summary>
	/// Elapsed time as "mm:ss.ff". It is set in StateResultInit or through SetNowTime and read back
	/// through GetNowTime.
	/// </summary>
	private string nowTimeStr = string.Empty;
	
	/// <summary>
	/// Created in Init, either from zero or with the saved elapsed time as an offset on a continue.
	/// It is stopped when the menu opens and when the game ends.
	/// </summary>
	private StopWatchWithOffset stopWatch;
	/// <summary>
	/// Makes StartStopWatch start the watch only once. ResumePause restarts the watch only when
	/// this is set, and ContinueVideoAd clears it so that the next StartStopWatch call resumes
	/// timing.
	/// </summary>
	private bool isStartStopwatch;
	private RetryType retryType;
	/// <summary>
	/// Real time at which the retry request was sent, used by _StageRetry.
	/// </summary>
	private float connectStartTime;
	
	/// <summary>
	/// The countdown field starts at 0, so the first challenge-mode Update refreshes the label at
	/// once; after that the label refreshes every second of unscaled time.
	/// </summary>
	private float CHALLENGE_LIMIT_TIME_UPDATE_INTERVAL = 1f;
	private float challengeLimitTimeUpdateInterval;
	/// <summary>
	/// Label fragments split lazily on the first UpdateChallengeLimitTime call.
	/// </summary>
	private string[] challengeLimitTimeStr = null;
	
	/// <summary>
	/// Computed in StateResult and exposed through IsNewRecord; SetNewRecordFlg can overwrite it.
	/// </summary>
	private bool isNewRecord = false;
	
	///============================================================
	///    初期化
	///============================================================
	public override void Init() {
		
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP,false);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM);
		AdManager.Instance.FelloActive(false);
		
		SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(m3DCamera);
		SingletonCustom<GlobalCameraManager>.Instance.SetCameraGlobalRect(mEffectCamera);
		
		// コンティニューの場合
		if(GameSaveData.GetContinueFlg()) {
			// On a continue, the play mode is restored from the "SAVE_MODE" int before any
			// GetPlayMode check below, so the mode-dependent UI matches the saved run.
			GameSaveData.SetPlayMode((GameSaveData.PlayMode)PlayerPrefs.GetInt("SAVE_MODE"));
		}
		
		// リザルトからランキングに行っていない場合
		if(PlayerPrefs.GetInt(ResultManager.PREF_RANKING_FROM_RESULT) == 0) {
			
			// BGM再生
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
			// StateCreateStage becomes the first state; the rest of this setup still runs within
			// this same Init call.
			SetState(StateCreateStage,true);
			SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00,true,0f,0.4f);
			
			mGameEndFlg = false;
			mScreenShotTex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
			
			// The overlay starts hidden and transparent; StateFadeIn re-enables it for the result
			// transition.
			fadeSprite.gameObject.SetActive(false);
			fadeSprite.ColorA = 0f;
			
			if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS) {
				// Endless mode has no elapsed-time display; its result is based on score.
				nowTimeObject.SetActive(false);
			}
			
			// チャレンジモードの場合
			if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE) {
				
				SingletonCustom<NiftyNetwork>.Instance.ShowAccessDialog(false,false);
				
				mainHeartList.gameObject.SetActive(true);
				nowTimeObject.transform.SetLocalPositionY(NOWTIME_POS_CHALLENGE);
				
				// Fills the remaining-time label before the label is shown.
				UpdateChallengeLimitTime();
				challengeLimitTimeObj.SetActive(true);
			} else {
				mainHeartList.gameObject.SetActive(false);
				nowTimeObject.transform.SetLocalPositionY(NOWTIME_POS_NOT_CHALLENGE);
				
				challengeLimitTimeObj.SetActive(false);
			}
			
			// A fresh start clears the continue-ad flag, so the new run can again be offered a
			// continue, and timing starts at zero.
			if(!GameSaveData.GetContinueFlg()) {
				PlayerPrefs.SetInt(PREF_CONTINUE_VIDEO_AD,0);
				
				stopWatch = new StopWatchWithOffset();
			} else {
				// Example: a saved time of 75.5 s becomes AddMilliseconds(75500), which is day 1,
				// 00:01:15.500. Day is 1-based, so Day - 1 gives a TimeSpan of 0d 0h 1m 15s 500ms,
				// which is used as the stopwatch offset.
				DateTime counter = new DateTime(0);
				counter = counter.AddMilliseconds(Math.Round(GameSaveData.GetSaveNowTime() * 1000));
				
				TimeSpan timeSpan = new TimeSpan(counter.Day - 1,counter.Hour,counter.Minute,counter.Second,counter.Millisecond);
				
				stopWatch = new StopWatchWithOffset(timeSpan);
				// Shows the resumed time right away, e.g. "01:15.50", instead of waiting for
				// StateCheckGameEnd to refresh it.
				nowTimeText.text = new DateTime(0).Add(stopWatch.ElapsedTimeSpan).ToString("mm:ss.ff");
			}
		}
		// リザルトからランキングに行っている場合
		else {
			// After returning from a ranking opened on the result screen, the result is shown
			// again and the state parks in StatePause; no stage is built.
			mResultObject.gameObject.SetActive(true);
			SetState(StatePause);
		}
		
		// ビデオ視聴していない場合
		if(PlayerPrefs.GetInt(PREF_CONTINUE_VIDEO_AD,0) == 0) {
			// This reset runs on both branches above whenever no video continue is in effect for
			// the run.
			PlayerPrefs.SetInt(PlayerManager.PREF_ENDLESS_10000_DISTANCE,0);
		}
	}
	
	///============================================================
	///    一時停止
	///============================================================
	private void StatePause () {}
	
	//========================================
	//  ボタンが押された時
	//========================================
	public void ClickMenuButton() {
		
		// The menu opens only after PlayerManager reports the game started, not after the game
		// ended, and only when no network access, fade or dialog is active.
		if(mGameEndFlg) 
			return ;
		
		if(!SingletonCustom<PlayerManager>.Instance.GetGameStartFlg()) 
			return ;
		
		if(!IsButtonActive())
			return;
		
		// Stopping the watch keeps paused time out of the record; ResumePause starts it again.
		mMenuObject.gameObject.SetActive(true);
		SetPauseFlg(PAUSE_LEVEL.GAME);
		
		stopWatch.Stop();
		
	}
	
	/// <summary>
	/// Restarts the watch only if StartStopWatch already ran, so pausing before timing began does
	/// not start it early.
	/// </summary>
	public void ResumePause() {
		if(isStartStopwatch) {
			stopWatch.Start();
		}
	}
	
	//========================================
	//  更新
	//========================================
	private void Update() {
		base.Update();
		
		// エスケープキー押されたら
		if(!mGameEndFlg && Input.GetKeyDown(KeyCode.Escape) && IsButtonActive()) {
			
			// Escape opens the menu when it is closed. When the menu is open, Escape first
			// dismisses an open screenshot dialog and otherwise resumes the game.
			if(!mMenuObject.gameObject.activeSelf) {
				ClickMenuButton();
			}
			else {
				
				if(SingletonCustom<ScreenShotManager>.Instance.IsDialogFlg()) {
					SingletonCustom<ScreenShotManager>.Instance.ClickScreenShotNoButton();
				} else {
					mMenuObject.ClickResumeButton();
				}
			}
		}
		
		// チャレンジモードの場合
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE) {
			// チャレンジ残り時間の更新
			challengeLimitTimeUpdateInterval -= Time.unscaledDeltaTime;
			// Uses unscaled time so that Time.timeScale does not affect the countdown.
			if(challengeLimitTimeUpdateInterval <= 0f) {
				UpdateChallengeLimitTime();
				challengeLimitTimeUpdateInterval = CHALLENGE_LIMIT_TIME_UPDATE_INTERVAL;
			}
		}
	}
	
	/// <summary>
	/// Unity calls this on both pause and resume; the menu opens only if ClickMenuButton's guards
	/// pass.
	/// </summary>
	private void OnApplicationPause() {
		ClickMenuButton();
	}
	
	///============================================================
	///  ステージ作成
	///============================================================
	private void StateCreateStage() {
		Main3DObjectManger.CreateObjectEndlessStage(true, 0, 2);
		
		// ルーラー出現
		SingletonCustom<PlayerManager>.Instance.STATE_RULER_APPER();
		
		////////////////////////////////
		///   最初のみ
		if(!IsChallengeStartFlg()) {
			// The flag is kept in PlayerPrefs. StageRetry clears it before reloading, so a retry
			// plays the start direction again. A scene entered with the flag still set skips
			// straight to game-end checking.
			if(!GameSaveData.GetContinueFlg()) {
				// 最初からやり直したとき
				SetState(StateStartDirection);
				SetChallengeStartFlg(true);
			} else {
				// コンティニューの場合
				SetState(StateCheckGameEndInit,StateCheckGameEnd);
				// A continue skips the start direction, so the game-start flag is raised here
				// directly.
				SingletonCustom<PlayerManager>.Instance.SetGameStartFlg(true);
			}
			
		} else {
			SetState(StateCheckGameEndInit,StateCheckGameEnd);
		}
		
		mIntervalTime = 0.8f;
	}
	
	///============================================================
	///  スタート演出
	///============================================================
	private void StateStartDirection() {
		// スタート演出開始
		mStartDirection.Play();
		
		SetState(StateCheckGameEndInit,StateCheckGameEnd);
		mIntervalTime = mStartDirection.GetDirectionTime();	// カウント開始まで静止
		
		mIntervalTime = 1f;	// カウント開始まで静止
	}

	///============================================================
	///  ゲーム終了チェックの開始
	///============================================================
	private void StateCheckGameEndInit() {
		// The continue flag is cleared only once play actually resumes, so a saved continue cannot
		// be used again.
		SingletonCustom<PlayerManager>.Instance.SetGameStartFlg(true);
		
		// コンティニューフラグを共有して好きな時にプレイ出来ないように処理
		if(GameSaveData.GetContinueFlg()) {
			GameSaveData.SetContinueFlg(false);
		}
	}
	
	///============================================================
	///  ゲーム終了チェック
	///============================================================
	private void StateCheckGameEnd() {
		// After one second in this state, the start flag is re-asserted every frame and the
		// elapsed-time text is refreshed.
		if(mStateTime > 1f) {
			SingletonCustom<PlayerManager>.Instance.SetGameStartFlg(true);
			
			nowTimeText.text = new DateTime(0).Add(stopWatch.ElapsedTimeSpan).ToString("mm:ss.ff");
		}
		
		if(SingletonCustom<PlayerManager>.Instance.GetGameEndFlg()) {
			
			// 経過計測停止
			stopWatch.Stop();
			
			// ゲームは終了
			mGameEndFlg	    = true;
			mIntervalTime	= 2f;
			
			// The continue offer appears only when no video continue was used this run, the player
			// did not reach the goal and the device is online. A goal, an offline device or an
			// earlier continue all go straight to the result.
			if(PlayerPrefs.GetInt(PREF_CONTINUE_VIDEO_AD,0) == 0) {
				
				// ゴールしていない場合
				if(!SingletonCustom<PlayerManager>.Instance.IsGoal()) {
					SetState(StatePause);
					
					if(Application.internetReachability != NetworkReachability.NotReachable) {
						// Invoke runs the method by its name string one second later. Renaming
						// ShowContinueVideoAdDialog breaks this call with no compile error.
						Invoke("ShowContinueVideoAdDialog",1f);
					}
					// ネット接続がオフラインの場合
					else {
						SetState(StateResultInit,StatePause);
					}
				} else {
					SetState(StateResultInit,StatePause);
				}
			} else {
				SetState(StateResultInit,StatePause);
			}
		}
	}
	
	private void ShowContinueVideoAdDialog() {
		// Each button calls a method on this gameObject by name: yes runs PlayVideoAdContinue, no
		// runs StateResultInit.
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
			"動画を見て" + Environment.NewLine + "コンティニュー" + Environment.NewLine + "しますか？",
			new GameObject[2]{gameObject,gameObject},
			new string[2]{"PlayVideoAdContinue","StateResultInit"},
			new string[2]{"はい","いいえ"},
			-1f,
			0f,
			-1f,
			-1f,
			false
		);
	}
	
	/// <summary>
	/// Rechecks connectivity and ad availability. Either failure opens an error dialog whose button
	/// calls FailedVideoAd, which goes to the result. A finished ad ends in ContinueVideoAd.
	/// </summary>
	private void PlayVideoAdContinue() {
		
		// ネット接続がオンラインの場合
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			
			// ビデオ広告をユーザーが見れる状態にあると端末で決めてくれたら
			if(AdManager.Instance.IsCanPlayVideAd()) {
				AdManager.Instance.PlayVideoAd(true,CallBackCompleteVideoAdContinue);
			} else {
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
					"通信に失敗しました",
					gameObject,
					"FailedVideoAd",
					-1f,
					0f,
					-1f,
					-1f,
					false
				);
			}
		}
		// ネット接続がオフラインの場合
		else {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
				"通信に失敗しました",
				gameObject,
				"FailedVideoAd",
				-1f,
				0f,
				-1f,
				-1f,
				false
			);
		}
	}
	
	private void CallBackCompleteVideoAdContinue() {
		ContinueVideoAd();
	}
	
	private void FailedVideoAd() {
		StateResultInit();
	}
	
	///============================================================
	///  リザルト初期化
	///============================================================
	private void StateResultInit(){
		// The fade-in takes 0.5 s. At 0.7 s, with the overlay opaque, StateFadeOut builds the
		// result and fades back out. The time string is captured now from the stopped watch.
		Invoke("StateFadeIn",0f);
		Invoke("StateFadeOut",0.7f);
		nowTimeStr = new DateTime(0).Add(stopWatch.ElapsedTimeSpan).ToString("mm:ss.ff");
	}
	
	///============================================================
	///  リザルト
	///============================================================
	private void StateResult () {
		// StateFadeOut hides the menu just before this call, so on that path the guard passes.
		if(!mMenuObject.gameObject.activeSelf) {
			
			isNewRecord = false;
			if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS) {
				
				// 最大スコアより高い場合
				if(GameSaveData.GetEndlessNowScore() > GameSaveData.GetEndlessMaxScore()) {
					
					// エンドレスモードでハイスコア更新
					GameSaveData.SetEndlessMaxScore(GameSaveData.GetEndlessNowScore());
					
					SendScoreRanking();
					
					isNewRecord = true;
				}
				
				// One tenth of the run's score is added as ruler points, whether or not it was a
				// record.
				GameSaveData.AddRulerPoint(GameSaveData.GetEndlessNowScore() / 10);
				
				mResultObject.gameObject.SetActive(true);
			} 
			else {
				
				// ゴールしていた場合
				if(SingletonCustom<PlayerManager>.Instance.IsGoal()) {
					double bestTime = 0.0f;
					// Truncates to two decimals, then rounds again to clear floating-point
					// residue. For example, 75.4789 s becomes 75.47.
					double nowTime = Math.Round(ToRoundDown(stopWatch.ElapsedTimeSpan.TotalSeconds, 2) * 100) / 100;
					
					if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE) {
						bestTime = GameSaveData.GetBestTime(GameSaveData.GetPlayMode());
						// Only a strictly smaller time counts as a record; an equal time does not.
						isNewRecord = nowTime < bestTime;
						
						if(isNewRecord) {
							// そのモードのベストタイム更新
							GameSaveData.SetBestTime(GameSaveData.GetPlayMode(),nowTime);
							
							SendScoreRanking();
						}
					}
					// チャレンジの場合
					else {
						// The server-side check compares the displayed text. The stored record
						// uses the truncated seconds, e.g. 75.47 gives 75470 ms, which formats as
						// "01:15.47".
						isNewRecord = SingletonCustom<NiftyNetwork>.Instance.isChallengeBestScore(nowTimeText.text);
						if (isNewRecord) {
							SingletonCustom<NiftyNetwork>.Instance.SetNowChallengeRecord(
								(new DateTime(0).AddMilliseconds(Math.Round(ToRoundDown(stopWatch.ElapsedTimeSpan.TotalSeconds, 2) * 1000)).ToString("mm:ss.ff")));
							if (SingletonCustom<NiftyNetwork>.Instance.IsRegisteredToday()) {
								SendScoreRanking();
							} else {
								SendScoreRanking();
							}
						}
					}
					
					// 報酬ルーラー
					switch(GameSaveData.GetPlayMode()) {
					// Only goals in the four listed difficulties unlock a ruler; other modes have
					// no case and unlock nothing.
					case GameSaveData.PlayMode.EASY:
						GameSaveData.OpenRuler((int)REWARD_RULER_NO.EASY, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
						break;
					case GameSaveData.PlayMode.NORMAL:
						GameSaveData.OpenRuler((int)REWARD_RULER_NO.NORMAL, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
						break;
					case GameSaveData.PlayMode.HARD:
						GameSaveData.OpenRuler((int)REWARD_RULER_NO.HARD, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
						break;
					case GameSaveData.PlayMode.VERY_HARD:
						GameSaveData.OpenRuler((int)REWARD_RULER_NO.VERY_HARD, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
								
						break;
					}
				}
				
				mResultObject.gameObject.SetActive(true);
			}
			
			// Parks the state machine, plays the chime and stops the main BGM; StageRetry stops
			// the chime later.
			SetState(StatePause);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SCHOOL_CHIME);
			SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAIN_00);
		}
	}
	
	//--------------
	//  ランキング送信
	//--------------
	private void SendScoreRanking() {
		// Sends one of three payloads. Challenge sends the truncated time and both ruler numbers.
		// Endless sends no time and the max score. Every other mode sends the time and a
		// zero-filled int[2]. The retry dialog in CallbackSendRank also calls this method by name.
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE) {
			Debug.Log("0" + RulerStatusManager.GetUseRulerNo());
			Debug.Log("1" + RulerStatusManager.GetUseChallengeRulerNo());
			SingletonCustom<NiftyNetwork>.Instance.CallSendRank(
				GameSaveData.GetUserName(),
				new DateTime(0).AddMilliseconds(Math.Round(ToRoundDown(stopWatch.ElapsedTimeSpan.TotalSeconds, 2) * 1000)).ToString("mm:ss.ff"),
				new int[]{RulerStatusManager.GetUseRulerNo(), RulerStatusManager.GetUseChallengeRulerNo()},
				-1,
				true,
				CallbackSendRank,
				GameSaveData.GetPlayMode()
			);
		} else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS) {
			SingletonCustom<NiftyNetwork>.Instance.CallSendRank(
				GameSaveData.GetUserName(),
				null,
				new int[]{RulerStatusManager.GetUseRulerNo(), RulerStatusManager.GetUseChallengeRulerNo()},
				GameSaveData.GetEndlessMaxScore(),
				true,
				CallbackSendRank,
				GameSaveData.GetPlayMode()
			);
		} else {
			SingletonCustom<NiftyNetwork>.Instance.CallSendRank(
				GameSaveData.GetUserName(),
				new DateTime(0).AddMilliseconds(Math.Round(ToRoundDown(stopWatch.ElapsedTimeSpan.TotalSeconds, 2) * 1000)).ToString("mm:ss.ff"),
				new int[2],
				-1,
				true,
				CallbackSendRank,
				GameSaveData.GetPlayMode()
			);
		}
	}
	/// <summary>
	/// On failure, a retry dialog reruns SendScoreRanking on yes, while no has a null target. The
	/// return skips the stage-switch check. On success in challenge mode, a stage switch opens a
	/// notice whose height depends on the language.
	/// </summary>
	public void CallbackSendRank(NiftyNetwork.ReturnSendRank value) {
		
		// 通信に成功していた場合
		if( value.success ){
			Debug.Log("ランクを送信しました");
		}
		// 通信に失敗していた場合
		else {
			Debug.Log("通信に失敗しました");
			
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
				"通信に失敗しました" + Environment.NewLine +
				"再送信しますか?", 
				new GameObject[2]{gameObject,null},
				new string[2]{"SendScoreRanking",string.Empty}, 
				new string[2]{"はい","いいえ"},
				-1, 
				0f, 
				-1f, 
				-1f, 
				false
			);
			
			SingletonCustom<NiftyNetwork>.Instance.HideDialog();
			
			return;
		}
		
		// チャレンジのステージが切り替わっていた場合
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE && value.switchStage) {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
				"今回のステージの集計が" + Environment.NewLine + "終了したため" + Environment.NewLine + "記録を更新できません",
				null,
				string.Empty,
				-1f,
				0f,
				650f,
				!Define.IsEnglishLanguage() ? -1f : 450f,
				false
			);
			SingletonCustom<NiftyNetwork>.Instance.HideDialog();
		}
	}
	
	public void SetNowTime (string _time)
	{
		// Overrides the string captured in StateResultInit.
		nowTimeStr = _time;
	}
	
	public string GetNowTime() {
		return nowTimeStr;
	}
	
	///============================================================
	///    リトライ処理
	///============================================================
	public void ClickRetryButton()
	{	
		// In challenge mode with at least one heart, a heart is spent from whichever list is
		// visible, HEART is recorded and the retry time is requested; the reply arrives in
		// CallbackRetryTime. With zero hearts, a video refill is offered instead. Other modes
		// reload at once.
		if(!IsButtonActive())
			return;
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		
		if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE) {
			if (GameSaveData.GetHeartNum() >= 1) {
				if (!mResultObject.gameObject.activeSelf) {
					mainHeartList.ReduceHeart(1, true);
				} else {
					resultHeartList.ReduceHeart(1, true);
				}
				
				retryType = RetryType.HEART;
				SingletonCustom<NiftyNetwork>.Instance.ShiftDialog();
				SingletonCustom<NiftyNetwork>.Instance.CallRetryTime(false, CallbackRetryTime);
				// Lets _StageRetry hold the retry until MIN_CONNECTING_TIME after this request.
				connectStartTime = Time.realtimeSinceStartup;
			} else {
				// ハートが足りない時
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
					"ハートが足りません" + Environment.NewLine + "動画を見て" + Environment.NewLine + "全回復しますか？", 
					new GameObject[2]{gameObject,null},
					new string[2]{"PlayVideoAdChallenge",string.Empty}, 
					new string[2]{"はい","いいえ"},
					-1, 
					0f, 
					-1f, 
					-1f, 
					false
				);
			}
		} else {
			StageRetry();
		}
	}
	
	private void PlayVideoAdChallenge() {
		// Called by name from the no-hearts dialog.
		AdManager.Instance.PlayVideoAd(true,CallBackCompleteVideoAdRetry);
	}
	
	/// <summary>
	/// Refills the visible heart list by CHALLENGE_HEART_MAX; the player then presses retry again.
	/// </summary>
	private void CallBackCompleteVideoAdRetry() {
		
		if(!mResultObject.gameObject.activeSelf) {
			mainHeartList.AddHeart(GameSaveData.CHALLENGE_HEART_MAX,true);
		} else {
			resultHeartList.AddHeart(GameSaveData.CHALLENGE_HEART_MAX,true);
		} 
	}
	
	/// <summary>
	/// On failure, the heart is refunded for HEART retries, the access dialog is hidden and an
	/// error dialog opens. On success, a switched stage sends the player to the title through
	/// ReturnTitle; otherwise the retry proceeds after the minimum wait.
	/// </summary>
	public void CallbackRetryTime(NiftyNetwork.ReturnTime value) {
		// 通信に成功していた場合
		if( value.success ){
			Debug.Log("ランクを送信しました");
		}
		// 通信に失敗していた場合
		else {
			switch(retryType) {
			case RetryType.HEART:
				if(!mResultObject.gameObject.activeSelf) {
					mainHeartList.AddHeart(1,false);
				} else {
					resultHeartList.AddHeart(1,false);
				}
				break;
			
			case RetryType.POINT:
				break;
			}
			
			SingletonCustom<NiftyNetwork>.Instance.HideDialog();
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("通信に失敗しました", null, string.Empty, -1, 0, -1, -1, false);
			Debug.Log("通信に失敗しました");
			return;
		}
		
		if (value.switchStage == true ) {
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("今回のステージは" + Environment.NewLine + "終了しました" + Environment.NewLine + "タイトルへ戻ります", gameObject, "ReturnTitle", -1, 0, !Define.IsEnglishLanguage() ? 700 : 625, !Define.IsEnglishLanguage() ? 500 : -1, false);
			SingletonCustom<NiftyNetwork>.Instance.HideDialog();
		}
		else {
			StartCoroutine(_StageRetry());
		}
	}
	
	private void ReturnTitle () {
		StartCoroutine(_ReturnTitle());
	}
	private IEnumerator _ReturnTitle() {
		// Waits for every dialog to close before loading the title scene.
		while(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog()) {
			yield return null;
		}
		
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE,false,false,LoadingManager.FADE_TYPE.OUT);
	}
	
	private IEnumerator _StageRetry() {
		// The loop always yields at least one frame. A reply after 0.5 s waits about 1.5 s more,
		// while a reply after 3 s waits only one frame.
		do {
		    yield return null;
		}while ((Time.realtimeSinceStartup - connectStartTime) <= MIN_CONNECTING_TIME);
		StageRetry();
	}
	
	private void StageRetry(float _loadingDelay = 0f) {
		// Clearing the flag makes the reloaded scene play the start direction again.
		SetChallengeStartFlg(false);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN,true,false,LoadingManager.FADE_TYPE.OUT);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.SCHOOL_CHIME);
	}
	
	///============================================================
	///    挑戦可能時間更新
	///============================================================
	private void UpdateChallengeLimitTime() {
		if(challengeLimitTimeStr == null || challengeLimitTimeStr.Length == 0) {
			// Splits the label into four fragments around the hours, minutes and seconds.
			challengeLimitTimeStr = "残り時間 |時間|分|秒".Split('|');
		}
		
		// D2 pads each field to two digits, so 1 h 5 m 9 s shows as 01, 05 and 09. Hours is the
		// TimeSpan hour component and excludes whole days.
		challengeLimitTimeText.text = challengeLimitTimeStr[0] + SingletonCustom<NiftyNetwork>.Instance.GetTimeLeft().Hours.ToString("D2") +
		                              challengeLimitTimeStr[1] + SingletonCustom<NiftyNetwork>.Instance.GetTimeLeft().Minutes.ToString("D2") +
		                              challengeLimitTimeStr[2] + SingletonCustom<NiftyNetwork>.Instance.GetTimeLeft().Seconds.ToString("D2") + challengeLimitTimeStr[3];
	}
	
	
	///============================================================
	///   メインシーンの量りの数を返す
	///============================================================
	public static int GetEndlessStageNum() {
		return GameSaveData.LoadEndlessNowData();
	}
	
	///============================================================
	///    対戦している場合
	///============================================================
	public bool IsChallengeStartFlg() {
		// A missing key reads as 0, which gives false; any nonzero value gives true.
		return Convert.ToBoolean(PlayerPrefs.GetInt(CHALLENGE_RESTART_FLG));
	}

	///============================================================
	///    チェック
	///============================================================
	public static void SetChallengeStartFlg(bool _flg) {
		// Static, so it can be called without an instance. Save writes the flag to disk
		// immediately, so it survives the reload.
		if (_flg) {
			PlayerPrefs.SetInt(CHALLENGE_RESTART_FLG, 1);
		} else {
			PlayerPrefs.SetInt(CHALLENGE_RESTART_FLG, 0);
		}
		PlayerPrefs.Save();
	}
	
	public void StartStopWatch() {
		// Calling this more than once starts the watch only the first time.
		if(!isStartStopwatch) {
			stopWatch.Start();
			isStartStopwatch = true;
		}
	}
	
	public double GetStopWatchTime() {
		// Truncated seconds with two decimals, matching the time used for records.
		return ToRoundDown(stopWatch.ElapsedTimeSpan.TotalSeconds, 2);
	}
	
	/// <summary>
	/// Reverses the game end and re-enters game-end checking. The watch is not reset, so time keeps
	/// accumulating from where it stopped. Setting the pref to 1 makes the next game end skip the
	/// continue offer.
	/// </summary>
	private void ContinueVideoAd() {
		mGameEndFlg	= false;
		SingletonCustom<PlayerManager>.Instance.SetGameEndFlg(false);
		SetState(StateCheckGameEndInit,StateCheckGameEnd);
		SingletonCustom<PlayerManager>.Instance.STATE_CONTINUE_RULER_APPEAR();
		isStartStopwatch = false;
		
		PlayerPrefs.SetInt(PREF_CONTINUE_VIDEO_AD,1);
	}
	
	//--------------
	//  フェードイン
	//--------------
	private void StateFadeIn(){
		fadeSprite.gameObject.SetActive(true);
		// Tweens alpha from 0 to 1 over 0.5 s; iTween calls SetValueFade by name on every update.
		iTween.ValueTo(gameObject,iTween.Hash(
			"from",0f,
			"to",1f,
			"time",0.5f,
			"onupdate","SetValueFade"
		));
	}
	
	//--------------
	//  フェードアウト
	//--------------
	private void StateFadeOut(){
		// Runs at 0.7 s, when the 0.5 s fade-in has already finished. The menu is hidden first so
		// that StateResult's guard passes, then the overlay fades out and OnCompleteFade
		// deactivates it.
		mMenuObject.gameObject.SetActive(false);
		StateResult();
		
		iTween.ValueTo(gameObject,iTween.Hash(
			"from",1f,
			"to",0f,
			"time",0.5f,
			"onupdate","SetValueFade",
			"oncomplete","OnCompleteFade",
			"oncompletetarget",gameObject
		));
	}
	
	private void SetValueFade(float _alpha) {
		fadeSprite.ColorA = _alpha;
	}
	
	private void OnCompleteFade() {
		fadeSprite.gameObject.SetActive(false);
	}
	
	public void SetNewRecordFlg(bool _value) {
		isNewRecord = _value;
	}
	
	public bool IsNewRecord() {
		return isNewRecord;
	}
	
	///============================================================
	///    ボタンを押せる状態にあるかを返す
	///============================================================
	private bool IsButtonActive() {
		// False while a network access, a scene fade or a dialog is active.
		return (!SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() && !SingletonCustom<SceneManager>.Instance.GetFadeFlg() && !SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
	}
	
	///============================================================
	///    スクリーンショット
	///============================================================
	public void ClickScreenShotButton() {
		if(!SingletonCustom<PlayerManager>.Instance.GetGameStartFlg()) 
			return ;
		
		if(mGameEndFlg) 
			return ;
		
		if(!IsButtonActive())
			return;
		
		// The game is paused before capture, and the coroutine opens the menu afterwards.
		SetPauseFlg(PAUSE_LEVEL.GAME);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
		StartCoroutine(ScreenShot());
	}
	private IEnumerator ScreenShot(){
		// Waiting for the end of the frame lets the capture read a fully rendered frame.
		yield return new WaitForEndOfFrame();
		string path = SingletonCustom<ScreenShotManager>.Instance.Shot(ref mScreenShotTex, "JPG");
		yield return new WaitForEndOfFrame();
		SingletonCustom<ScreenShotManager>.Instance.SetTexturePath(path);
		SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot(true);
		
		ClickMenuButton();
	}
	
	//--------------
	//  STATE スクショ後
	//--------------
	
	public void ClickResultScreenShotButton() {
	}
	private IEnumerator ScreenShotResult(){
		yield return new WaitForEndOfFrame();
		// Same capture as ScreenShot, but it reactivates the result screen instead of opening the
		// menu.
		string path = SingletonCustom<ScreenShotManager>.Instance.Shot(ref mScreenShotTex, "JPG");
		yield return new WaitForEndOfFrame();
		SingletonCustom<ScreenShotManager>.Instance.SetTexturePath(path);
		SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot(true);
		
		mResultObject.gameObject.SetActive(true);
	}
	
	//--------------
	//  TWEET前
	//--------------
	private IEnumerator ScreenShotTwitter () {
		yield return new WaitForEndOfFrame();
		// Captures and stores the path without showing a preview.
		string screenShotPath = SingletonCustom<ScreenShotManager>.Instance.Shot(ref mScreenShotTex, "JPG");
		yield return new WaitForEndOfFrame();
		SingletonCustom<ScreenShotManager>.Instance.SetTexturePath(screenShotPath);
		mResultObject.gameObject.SetActive(true);
		
		if(Define.IsEnglishLanguage()){}
	}
	
	public void ClickTwitterButton() {
	}
	
	///============================================================
	 /// 切り捨て
	 /// @param dValue 丸め対象の数値
	 /// @param iDigits 小数点以下の桁数
	 /// @return 指定した小数点以下の桁数に丸めた数値
	///============================================================
	private double ToRoundDown(double dValue, int iDigits)
	{
	    // Example: 75.4789 with 2 digits becomes 7547.89, floored to 7547, giving 75.47. Rounding
	    // to 6 places first stops 1.15 * 100 = 114.99999999999999 from flooring to 114. Negative
	    // values use Ceiling, so -1.239 becomes -1.23.
	    double dCoef = System.Math.Pow(10, iDigits);

	    return dValue > 0 ? System.Math.Floor(System.Math.Round(dValue * dCoef, 6)) / dCoef : System.Math.Ceiling(System.Math.Round(dValue * dCoef, 6)) / dCoef;
	}
}
