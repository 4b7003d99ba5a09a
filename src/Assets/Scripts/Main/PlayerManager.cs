/*
 * Runs the turn loop of the main scene as a singleton. It reads touch input on the ruler whose
 * turn it is, turns a one-finger flick or a two-finger pull into rigidbody velocity and angular
 * velocity, and waits for the rulers to stop or drop before passing the turn on. Start loads ruler
 * strength for the play mode, and on a continue it reads the PlayerPrefs keys written by
 * SaveGameInfo. STATE_RULER_APPER must run after SetRuler so that mRulerDefPos exists, since
 * Update measures the distance score from it. Much of the arithmetic goes through CalcManager's
 * shared scratch fields, so a value there only holds within the step that wrote it.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : SingletonCustom<PlayerManager> {
	/// <summary>
	/// FindCamera and GetEraserRot use the last camera whose GameObject is active, and fall back to
	/// index 0 when none is active.
	/// </summary>
	[Label("ステージのカメラ")] public Camera[] m3DCamera;

	/// <summary>
	/// Values are cast to and from ruler indices: PLAYER_1 is 0, so SetNowTurn and mWinPlayer map
	/// straight onto mRuler slots, and NONE (-1) means no winner.
	/// </summary>
	public enum PLAYER_TYPE{
		NONE	= -1,
		PLAYER_1,
		PLAYER_2,
		PLAYER_3,
		PLAYER_4,
	};

	private const float RE_ROTATE_STRONG			= 6.0f;						//定規の回転の強さ
	private const float RE_ROTATE_CORRECTION		= 0.5f;						//定規の回転の強さの補正値
	private const float RE_UPVEC_STROMG				= 5.0f;						//定規の向きの強さ
	private const float RE_DIRVEC_STRONG			= 2.0f;						//定規の向きの強さ
	private const float RE_MULTITAP_CANSEL_TIME		= 0.5f;						//マルチタップキャンセルの猶予時間
	private const float RE_ENEMY_PROBABLY			= 0.2f;						//敵の定規の出現確率

	/// <summary>
	/// Starting stock for each player. ChangeNextTurn also uses it as the most turns in a row a
	/// ruler may take while something rides on it.
	/// </summary>
	private const int PLAYER_ERASER_NUM			= 3;						//プレイヤーの定規のストック数
	private const int TARGET_ERASER_NUM			= 1;						//ターゲットの定規のストック数
	/// <summary>
	/// Second dimension of mStockEraser, which holds the stock icons per player.
	/// </summary>
	private const int MAX_ERASER_NUM			= 5;						//定規の数
	private const int MAX_PLAYER_NUM			= 4;						//プレイヤーの数
	/// <summary>
	/// In single mode this slot gets one stock and its stock icons are hidden.
	/// </summary>
	private const int ENEMY_NO					= 1;						//敵の番号

	/// <summary>
	/// Works out to 2π × 0.025 ≈ 0.157 rad, which is 9 degrees.
	/// </summary>
	private const float TARGET_DIR_TILT			= ((2.0f * Mathf.PI) * 0.025f);	//ターゲットのずれる角度(ラジアン)
	/// <summary>
	/// A flick's velocity is the drag direction times min(drag, speed)² times this value, negated,
	/// so the ruler flies opposite to the pull.
	/// </summary>
	private const float RULER_SPEED				= 0.00045f;						//定規のスピード
	/// <summary>
	/// A drag shorter than rulerSpeedMax × 0.3 counts as a cancel. For example, a speed of 200
	/// gives a threshold of 60.
	/// </summary>
	private const float CANCEL_POWER			= 0.3f;							//キャンセルが適用される強さ
	private const float	ARROW_SCALE				= 1.8f;							//矢印の表示倍率

	/// <summary>
	/// Seconds a shot may run. Update counts mTurnTime down from this and forces the turn over at
	/// zero.
	/// </summary>
	private const float TURN_TIME_LIMIT			= 5.0f;

	/// <summary>
	/// PlayerPrefs key set to 1 the first time an endless run reaches 10000, so the clear effect
	/// plays only once.
	/// </summary>
	public static string PREF_ENDLESS_10000_DISTANCE = "PREF_ENDLESS_10000_DISTANCE";

	/// <summary>
	/// Set by SetRuler, indexed by player number. Slot 0 is the ruler that the continue,
	/// challenge-turn and debug code work on.
	/// </summary>
	private MainObjectRuler[]	mRuler;					//プレイヤーと敵の定規

	//ストックしている定規
	private GameObject[,]			mStockEraser;							//ストックした定規
	/// <summary>
	/// Remaining stock per player. ChangeNextTurn lowers it when a ruler drops and treats a player
	/// with 0 or less as out.
	/// </summary>
	private int[]					mStockEraserNum;						//定規のストック数
	/// <summary>
	/// Consecutive turns the current bottom ruler of a stack has taken. It is reset to 0 for every
	/// other player.
	/// </summary>
	private int[]					mRideEraserNum;							//乗っているプレイヤー数

	//フラグ
	private bool	mAllEraserStopFlg;										//全ての定規が停止したかのフラグ
	private bool	mAllEraserDropFlg;										//全ての定規が落下したかのフラグ
	private bool	mGameStartFlg;											//ゲーム開始のフラグ
	private bool	mGameClearFlg;											//ゲームクリアのフラグ
	private bool	mGameOverFlg;											//ゲームオーバーのフラグ
	private bool	mGameEndFlg;											//戦闘終了ならtrue
	private bool	mSingleStartFlg;										//一人プレイの定規の演出
	private bool	mTouchFlg;												//タッチをしているかのフラグ
	private bool    mEnemyMoveFlg;											//敵の定規を動かすかどうか
	private bool	mMultiTouchFlg;											//複数タッチフラグ
	private bool	mEffectPlayFlg;											//エフェクトの再生
	private bool	mBeforeRideFlg;											//前のプレイヤーのターンのフラグ
	private bool	mGoalFlg;
	/// <summary>
	/// Set when a player's shot is accepted. It is saved and restored with the continue data.
	/// </summary>
	private bool[]	mMoveFlg = new bool[MAX_PLAYER_NUM];					//定規が移動したかのフラグ

	//発射方向
	[SerializeField] public tk2dSpriteController mPuckArrow;	//定規のベクトルライン
	/// <summary>
	/// Recomputed by PuckArrowSetting from mPuckArrowDefScaleBuf and the active camera's field of
	/// view.
	/// </summary>
	private Vector2			mPuckArrowDefScale;						//ベクトルの大きさ
	private static readonly Vector2	mPuckArrowDefScaleBuf	= new Vector2( 0.8f, 0.01f);	//ベクトルの大きさの基準

	//演出用の方向判定
	private RaycastHit mGuideLineHitObj;										//軌道線のヒットしたオブジェクト
	public LineRenderer mGuideLine;										//軌道線
	public LineRenderer mGuideLineRefraction;							//反射ベクトル線
	private Vector3 mGuideLineStartPos;									//軌道線
	private Vector3 mHitObjNormalVector;									//反射ベクトル線

	Color mGuideLineColor;											//軌道線の色
	float mGuideLineColorTime;										//軌道線の色変更用タイム

	private Vector3 mPuckScreenPos;											//スクリーン上のパック座標
	private Vector3 mGuideHitScreenPos;										//スクリーン上の着弾地点
	private Vector3 mRulerScreenPos;										//スクリーン上の定規座標

	private int mPlayerNum;													//プレイヤーの数
	private bool mEnemyRideMoveFlg;											//乗った敵が動いているときに
	private bool[] mDropFlg;														//落下しているかどうか

	private int mDropEraserNum;												//落下した定規の数
	private int mEndEraserNum;												//脱落した定規の数
	/// <summary>
	/// Stays -1 until a continue, ResetEraserManager or a turn change sets it. While it is -1,
	/// Update's loop matches no ruler and nothing moves.
	/// </summary>
	private int mNowTurn;												//現在のプレイヤー&敵のターン　0でプレイヤー　以降は敵
	private PLAYER_TYPE mWinPlayer;										//勝利したプレイヤー
	private float mTurnTime;

	/// <summary>
	/// Turn saved when a stack first forms. Normal rotation resumes from the turn after it once the
	/// stack breaks.
	/// </summary>
	private int before_trun			= -1;								//乗る前のターン
	/// <summary>
	/// Ruler that was at the bottom of the stack on the previous turn, or -1 when there is no
	/// stack.
	/// </summary>
	private int before_ride_turn	= -1;								//前のターンで一番下にいた定規

	//定規１つの基礎ステータス
	private float			rulerSpeedMax;								//定規のスピードが一つ分追加されるスピード
	/// <summary>
	/// Only slot 0 is written, by InitBounciness, and Update reads slot 0 for every shot.
	/// </summary>
	private float[]			rulerSpeed = new float[MAX_PLAYER_NUM];										//定規のスピード
	private float[]			rulerSpeedAdd = new float[MAX_PLAYER_NUM];									//定規のスピード
	private float[]			MultiRulerSpeedMax = new float[MAX_PLAYER_NUM];								//定規の最大スピード
	private float			rulerRot;									//定規の回転
	private float			maxStrong		= 1.3f;						//定規の最大の強さの倍率
	private int				maxStrongTurn	= 10;						//最大の強さになるまでのターン数

	//マルチタップ
	[SerializeField] public ParticleSystem mMultiTapEffect;					//マルチタップエフェクト
	[SerializeField] public ParticleSystem[] mMultiTapEffectChild;			//マルチタップエフェクト
	private Color[]			mMultiTapEffectChildColor;						//マルチタップエフェクト
	private float[]			mMultiEraserRot = new float[MAX_PLAYER_NUM];								//複数タッチで変動する定規の回転
	private Vector3			mFirstTouchPos;									//最初のタッチ座標
	private Vector3			mNowTouchPos;									//現在のタッチ座標
	/// <summary>
	/// Set to 0.5 s on every frame two fingers are held, and counted down while one finger remains.
	/// Two-finger mode survives a brief lift of one finger until it reaches zero.
	/// </summary>
	private float			mMultiTouchDeleteTime;							//複数タッチキャンセル猶予時間

	public StageManager		mChallengeStageManager;							//現在のチャレンジモードのステージ

	private int				mPlayerStockNum;
	
	/// <summary>
	/// Minimum height of a contact point above a ruler's centre before ChangeNextTurn treats the
	/// ruler as carrying another.
	/// </summary>
	[Label("Collision判定用の値")] public float			colPosDiff					= 0.015f;
	/// <summary>
	/// Minimum height of the colliding object's centre above the ruler for the same stacking test.
	/// </summary>
	[Label("Position 判定用の値")] public float			rulerPosDiff				= 0.008f;			//1つ下の定規と比較したポジションのきめの値

	private float			GUIDE_LINE_REFRACTION_LENGTH= 1.5f;			//反射するベクトルの長さ
	/// <summary>
	/// GuideLineLengthen scales this in place, so repeated calls compound.
	/// </summary>
	private float			GUIDE_LINE_CHECK_LENGTH		= 6.0f;				//軌道線の感知する長さ

	//チュートリアル
	private int				tutorialCount;									//チュートリアル表示までのカウント
	private bool			isPlayTutorial;									//チュートリアル再生中のフラグ

	//コンティニュー用の定規の状態
	private Vector3			prevRulerPos		= Vector3.zero;				//発射前の定規の座標
	private Quaternion		prevRulerRotation	= Quaternion.identity;		//発射前の定規の回転

	// Use this for initialization
	void Start () {
		// Start runs from Unity and again from STATE_CONTINUE_RULER_APPEAR, so every array is
		// rebuilt and the save data reread each time.
		mPlayerStockNum			= PLAYER_ERASER_NUM;

		mNowTurn					= -1;
		mEnemyMoveFlg				= false;
		mGameStartFlg				= false;

		// On a continue, the saved flags and play mode are restored before the mode checks below.
		// The ruler strength therefore comes from the saved mode, and mNowTurn = 0 lets Update act
		// at once.
		if(GameSaveData.GetContinueFlg()){
			mAllEraserStopFlg		= System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLRULER_STOPFLG"));
			mAllEraserDropFlg		= System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_ALLRULER_DROPFLG"));
			GameSaveData.SetPlayMode((GameSaveData.PlayMode)PlayerPrefs.GetInt("SAVE_MODE"));
			mNowTurn = 0;
		}
		mStockEraserNum				= new int[MAX_PLAYER_NUM];
		mRideEraserNum				= new int[MAX_PLAYER_NUM];
		mDropFlg					= new bool[MAX_PLAYER_NUM];

		mStockEraser				= new GameObject[MAX_PLAYER_NUM, MAX_ERASER_NUM]; 

		for(int i = 0; i < MAX_PLAYER_NUM; i++){
			mStockEraserNum[i]	= mPlayerStockNum;
			mRideEraserNum[i]	= 0;
			mDropFlg[i]			= false;
			mMoveFlg[i]			= false;

			if(GameSaveData.GetContinueFlg()){
				mDropFlg[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_RULER_DROPFLG" + i));
				mMoveFlg[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_RULER_MOVEFLG" + i));
			}

			//1人用
			if(i == ENEMY_NO && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
				mStockEraserNum[i]		= 1;
			}
		}

		mDropEraserNum				= 0;
		mEndEraserNum				= 0;
		// Start resets the player count to 1, so SetPlayerNum has to be called after Start for a
		// larger count to stick.
		mPlayerNum					= 1;

		mTouchFlg					= false;

		mGameOverFlg				= false;
		mGameClearFlg				= false;
		mSingleStartFlg				= false;
		mWinPlayer					= PLAYER_TYPE.NONE;

		// Story modes index the ruler status by the mode's value. Endless uses the chosen ruler,
		// or the saved ruler number on a continue, and challenge uses the challenge ruler.
		if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS && GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE){
			//定規のスピード、回転、向きのパワー設定
			rulerSpeedMax		= RulerStatusManager.GetRulerStatus((int)GameSaveData.GetPlayMode()).mSpeed;
			rulerRot			= RulerStatusManager.GetRulerStatus((int)GameSaveData.GetPlayMode()).mRot;
		}else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseRulerNo()).mSpeed;
			rulerRot			= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseRulerNo()).mRot;

			if(GameSaveData.GetContinueFlg()){
				rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(PlayerPrefs.GetInt("SAVE_RULER_NO")).mSpeed;
				rulerRot			= RulerStatusManager.GetEndlessRulerStatus(PlayerPrefs.GetInt("SAVE_RULER_NO")).mRot;
			}
		}else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){
			rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseChallengeRulerNo()).mSpeed;
			rulerRot			= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseChallengeRulerNo()).mRot;
		}

		// Also rewrites rulerSpeedMax from the same sources and sets rulerSpeed[0] and
		// rulerSpeedAdd[0].
		InitBounciness();

		// Keeps each particle child's start colour.
		mMultiTapEffectChildColor	= new Color[(mMultiTapEffectChild.Length)];
		for(int i = 0; i < mMultiTapEffectChild.Length; i++){
			mMultiTapEffectChildColor[i] = mMultiTapEffectChild[i].startColor;
		}
	}

	void OnDisable(){
		// Clears ISCUTIN_FLG so the flag is not left set. Update skips TouchEraser while it is
		// nonzero.
		InitBounciness();
		PlayerPrefs.SetInt("ISCUTIN_FLG", 0);
	}

	/// <summary>
	/// In single mode only the enemy's stock is reset, to 1, and the other players' stock keeps its
	/// current value. Otherwise every player gets mPlayerStockNum.
	/// </summary>
	public void ResetEraserManager(){
		for(int i = 0; i < mPlayerNum; i++){
			mGoalFlg					= false;
			mDropFlg[i]					= false;
			//定規１人用
			if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
				if(i == ENEMY_NO){
					mStockEraserNum[i]		= 1;
				}
			}else{
				mStockEraserNum[i]		= mPlayerStockNum;
			}
		}

		//ストックを全部表示 //1人用で場合分け
		for(int i = 0; i < mPlayerNum; i++){
			// Turns on icons 0 to stock−1 for each player. Icons at or above the stock count keep
			// their current state. In single mode the enemy's icon at the same index is hidden on
			// every pass.
			for(int j = 0; j < mStockEraserNum[i]; j++){
				mStockEraser[i, j].SetActive(false);

				if(j < mStockEraserNum[i]){
					mStockEraser[i, j].SetActive(true);
				}

				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
					mStockEraser[ENEMY_NO, j].SetActive(false);
				}
			}
		}
		// Turn 0 makes Update process ruler 0 again.
		mNowTurn					= 0;

		mDropEraserNum				= 0;
		mEndEraserNum				= 0;

		mMultiTouchDeleteTime	= 0;
		mMultiTouchFlg			= false;

		mTouchFlg					= false;

		mGameOverFlg				= false;
		mGameClearFlg				= false;
		mGameStartFlg				= false;
		mGameEndFlg					= false;
		mBeforeRideFlg				= false;
	}
	
	// Update is called once per frame
	void Update () {
		// While paused, no input, timers or turn checks run.
		if(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME)){
			return;
		}

		if(!mGameStartFlg){return;}

		// Set on every frame after the start gate, so GetGameClearFlg is true once the game has
		// started.
		mGameClearFlg			= true;

		if(mGameEndFlg){return;}

		//ベクトルライン表示
		if(!mMultiTouchFlg){
			// The arrow appears only while a drag is longer than the cancel threshold. In
			// two-finger mode the drag is measured between the anchor midpoint and the current
			// midpoint.
			mPuckArrow.gameObject.SetActive(mTouchFlg && (SingletonCustom<TouchManager>.Instance.MoveLength(0) > rulerSpeedMax * CANCEL_POWER));
		}else{
			mPuckArrow.gameObject.SetActive(mTouchFlg && (SingletonCustom<TouchManager>.Instance.Length(mNowTouchPos, mFirstTouchPos) > rulerSpeedMax * CANCEL_POWER));
		}

		//スクリーンが選択されてなかったとき
		for(int i = 0; i < m3DCamera.Length; i++){
			// The active camera index is held in the shared scratch int only briefly. The score
			// step below overwrites it for the current ruler.
			if(m3DCamera[i].gameObject.activeSelf){
				CalcManager.mCalcInt	= i;
			}
		}

		for(int i = 0; i < mPlayerNum; ++i){
			// Only the ruler whose index equals mNowTurn is driven each frame.
			if(i == mNowTurn){
				/*定規を追跡するカメラ*/
				ChaseStageCamera(mRuler[i].transform.position);

				/*定規を目標値にする*/
				mChallengeStageManager.CreateNextStage(mRuler[i].transform.position);

				/*スコアのカウント*/
				CalcManager.mCalcInt = (int)((mRuler[i].transform.position.z - mRulerDefPos.z) * 10);
				if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
					// Negative progress shows as 0. Each unlock whose distance has been reached
					// and not yet recorded is marked and opens its ruler once.
					if(CalcManager.mCalcInt <= 0){CalcManager.mCalcInt = 0;}

					for (int j = 0; j < GameSaveData.endlessClearType.Length; ++j) {
						if( CalcManager.mCalcInt >= GameSaveData.endlessClearType[j].clearDistance && ! GameSaveData.IsEndlessClear(j) ) {
							GameSaveData.SetEndlessClear(j, true);
							GameSaveData.OpenRuler( GameSaveData.endlessClearType[j].releaseRulerNo, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
						}
					}
				}else{
					// Outside endless, the shown number is the distance left: for example, a
					// maximum of 500 with 123 travelled shows 377.
					CalcManager.mCalcInt = mChallengeStageManager.GetDistanceMax() - CalcManager.mCalcInt;
				}

				SingletonCustom<MainScreenManager>.Instance.SetNowDistance(CalcManager.mCalcInt);
				GameSaveData.SetEndlessNowScore(CalcManager.mCalcInt);

				//床のアニメーション
				SingletonCustom<FloorManager>.Instance.MoveFloor(mRuler[i].transform.position);

				//現在の記録に黄色いラインを表示
				if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
					// Dividing the best score by 10 turns it back into world units, matching the
					// ×10 used for the score.
					SingletonCustom<MaxDistanceLineManager>.Instance.ShowMaxDistanceLine(new Vector3(mRulerDefPos.x, mRulerDefPos.y, mRulerDefPos.z + (GameSaveData.GetEndlessMaxScore() / 10)), m3DCamera[0]);
				}

				//デバッグ用
				DebugReturnFallenRuler();

				/*タッチ感知後の定規の操作*/
				if(mRuler[i].IsStandby() && PlayerPrefs.GetInt("ISCUTIN_FLG") == 0){
					TouchEraser(i);
				}

				if(mTouchFlg){
					// Slot 0 is read whatever i is.
					float saveSpeed = rulerSpeed[0];
					float saveRot = rulerRot;

					/*フリック後の処理*/
					if(SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.UP, 0)){
						mTouchFlg = false;

						// Uses the same threshold as the arrow display. A release below it is a
						// cancel and drops two-finger mode.
						if( ((SingletonCustom<TouchManager>.Instance.MoveLength(0) > saveSpeed * CANCEL_POWER && !mMultiTouchFlg) ||
							 (SingletonCustom<TouchManager>.Instance.Length(mNowTouchPos, mFirstTouchPos) > saveSpeed * CANCEL_POWER && mMultiTouchFlg) )){

							mMoveFlg[i]						= true;

							//定規の制約の解除
							for(int j = 0; j < mPlayerNum; j++){
								// Constraints on every ruler are lifted so the shot can push the
								// others too.
								mRuler[j].rigidbody.constraints = RigidbodyConstraints.None;
							}

							sceneMain.StartStopWatch();

							//通常のタッチ時のみ
							if(!mMultiTouchFlg){
								/* 定規に適用する力 */
								//定規の軌道線のベクトルを掛ける
								CalcManager.mCalcVector3	 = SingletonCustom<TouchManager>.Instance.MoveDir(0);
								// The drag is capped at saveSpeed and squared. For example, with
								// saveSpeed 200 and a 300 px drag: 200² = 40000, and 40000 ×
								// 0.00045 = 18 units/s along the reversed drag direction.
								CalcManager.mCalcVector3	*= (Mathf.Pow((SingletonCustom<TouchManager>.Instance.MoveLength(0) > saveSpeed) ? saveSpeed : SingletonCustom<TouchManager>.Instance.MoveLength(0), 2.0f));
								CalcManager.mCalcVector3	*= -RULER_SPEED;

								//物理移動はVector3のxが横の移動値、Vector3のzは縦に移動値なのでその調整
								CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.y;
								CalcManager.mCalcVector3.y = 0;

								//定規に移動する力が移動スピードを超えたときの解除をかける
								mRuler[mNowTurn].rigidbody.velocity		= CalcManager.mCalcVector3;

								/* 定規に適用する回転力 */
								//定規の回転値をベクトルから割り出す
								CalcManager.mCalcVector3.y	 = -GetEraserRot() * saveRot;

								//ベクトルの調整
								if(CalcManager.mCalcVector3.y > saveRot){
									CalcManager.mCalcVector3.y = saveRot;
								}else if(CalcManager.mCalcVector3.y < -saveRot){
									CalcManager.mCalcVector3.y = -saveRot;
								}

								//Y軸だけに定規の回転力をかける
								CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.z = 0;

								//定規に回転量を適用
								mRuler[mNowTurn].rigidbody.angularVelocity			= CalcManager.mCalcVector3;

								SingletonCustom<PenCrashAnimation>.Instance.Play(mRuler[mNowTurn].transform.position, true);
								SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_FLIP, false);
							}else{
								//2本指操作独自の処理
								float tapDirLen = Vector3.Distance(mFirstTouchPos, mNowTouchPos);

								//400px以上離れたら
								float upVecPower = Mathf.Clamp(tapDirLen / 400.0f, 0.0f, 1.0f);
								upVecPower = Mathf.Clamp(upVecPower + RE_UPVEC_STROMG / 10.0f, 0.0f, 1.0f);

								Vector3 dirVector = (mFirstTouchPos - mNowTouchPos).normalized;
								// Horizontal speed is direction × 2 × 2, up to 4 units/s. Vertical
								// speed is strength × 5 × 2, so 0.75 lifts at 7.5 units/s.
								mRuler[mNowTurn].rigidbody.velocity	= new Vector3(dirVector.x * RE_DIRVEC_STRONG, (upVecPower * RE_UPVEC_STROMG), dirVector.y * RE_DIRVEC_STRONG) * RE_DIRVEC_STRONG;

								/* 定規に適用する回転力 */
								//定規の回転値をベクトルから割り出す
								float wClacVecAngle		= Mathf.Atan2(dirVector.y, dirVector.x) * Mathf.Rad2Deg - 90;

								//定規にかかる回転のポイント
								Vector3 pointHitPos		= (mRuler[mNowTurn].col_return_info == null) ? mRuler[mNowTurn].transform.position : mRuler[mNowTurn].col_return_info.ClosestPointOnBounds(mRuler[mNowTurn].transform.position);

								//回転のベクトルを逆方向の同じ値にして返す
								Vector3 calcAngularVec	= new Vector3(dirVector.y, 0, -dirVector.x) * upVecPower * RE_ROTATE_STRONG * 2.0f;

								mRuler[mNowTurn].rigidbody.angularVelocity	= calcAngularVec;

								SingletonCustom<PenCrashAnimation>.Instance.ReturnPenSkill(mRuler[mNowTurn].transform.position, wClacVecAngle, true);
								SingletonCustom<MainScreenManager>.Instance.SkillCutIn(0);
								SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.RULER_RETURN, false);

								mMultiTouchDeleteTime	= 0;
							}

							// Taken after the velocities are set but before the physics step, so
							// it records the launch pose the continue path puts back.
							prevRulerPos = mRuler[0].transform.position;
							prevRulerRotation = mRuler[0].transform.rotation;
							// On a continue this decides whether the multi-tap effect is shown
							// again.
							isContinueVideoAdDeskEdge = mRuler[0].col_return_info != null;

							if(mMultiTapEffect.isPlaying){
								mMultiTapEffect.Stop();
								mMultiTapEffect.gameObject.SetActive(false);
							}

							// Puts the ruler into its stop-check state, and the turn timer
							// restarts at its full limit.
							mRuler[mNowTurn].STATE_STOP_CHECK();
							mTurnTime	= TURN_TIME_LIMIT;
						}else{
							mMultiTouchFlg	= false;
						}
					}

					//ベクトルサイズ
					if(!mMultiTouchFlg){
						// Arrow length grows with the drag, capped at saveSpeed × 1.8. For
						// example, with saveSpeed 200 and a 100 px drag, 100/200 × 1.8 / 1.5 = 0.6
						// is added to the base. From 360 px on, the added length stays at 2.16.
						mPuckArrow.ScaleY			= mPuckArrowDefScale.y + ((SingletonCustom<TouchManager>.Instance.MoveLength(0) > saveSpeed * ARROW_SCALE) ? (saveSpeed * ARROW_SCALE) : (SingletonCustom<TouchManager>.Instance.MoveLength(0))) / saveSpeed * ARROW_SCALE / 1.5f;
					}else{
						mPuckArrow.ScaleY			= mPuckArrowDefScale.y + ((SingletonCustom<TouchManager>.Instance.Length(mNowTouchPos, mFirstTouchPos) > saveSpeed * ARROW_SCALE) ? (saveSpeed * ARROW_SCALE) : (SingletonCustom<TouchManager>.Instance.Length(mNowTouchPos, mFirstTouchPos))) / saveSpeed * ARROW_SCALE / 1.5f;
					}

					ShowGuideLine();

					// Any active drag resets the idle count and hides the tutorial.
					tutorialCount = 0;
					isPlayTutorial = false;
					SingletonCustom<TutorialManager>.Instance.StopTutorial();
				}else if(mRuler[i].IsStandby()){
					if(!isPlayTutorial){
						if(tutorialCount >= 180){
							// The ruler's position goes through the active 3D camera to the
							// screen, then into the main camera's world space, so the tutorial
							// lines up with the ruler on screen.
							Vector3 tutorialPos	= SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[FindCamera()].WorldToScreenPoint(mRuler[i].transform.position));
							SingletonCustom<TutorialManager>.Instance.PlayTutorial(tutorialPos, (mRuler[i].col_return_info != null));
							isPlayTutorial = true;
						}else{
							++tutorialCount;
						}
					}
				}else{
					tutorialCount = 0;
					isPlayTutorial = false;
					SingletonCustom<TutorialManager>.Instance.StopTutorial();
				}

				/*定規が停止したかの判定*/
				if(mRuler[i].IsStop() || mRuler[i].IsDrop()){
					mAllEraserStopFlg = true;

					//落下した定規は常に表示する
					if(mRuler[i].IsDrop() && mDropFlg[i] == false){
						if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
							mNowTurn = ENEMY_NO;
						}

						mDropFlg[i] = true;

						SingletonCustom<WordsManager>.Instance.PlayMessage(WordsManager.MessageType.DROP_GIRL);
						SingletonCustom<WordsManager>.Instance.PlayMessage(WordsManager.MessageType.DROP_MY);
					}

					//全ての定規が停止したかの判定
					//停止していない定規があるかどうかを判定した後停止状態か落下状態の定規を数えている
					for(int i2 = 0; i2 < mPlayerNum; i2++){
						// The current turn's ruler is excluded. Any other ruler that is still
						// moving and not dropped holds the turn change back.
						if(i2 != mNowTurn && mRuler[i2].IsDrop() == false && mDropFlg[i2] == false && !mRuler[i2].IsStop()){
							mAllEraserStopFlg = false;
						}
					}

					//全ての定規が停止していれば次のプレイヤーに攻撃権を移動
					if(mAllEraserStopFlg){
						ChangeChallengeNextTurn();

						//エンドレスで10,000m記録したら２連から３連に変える
						if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS && !mRuler[i].IsDrop() && GameSaveData.GetEndlessNowScore() >= 10000 && PlayerPrefs.GetInt(PREF_ENDLESS_10000_DISTANCE, 0) == 0) {
							PlayerPrefs.SetInt(PREF_ENDLESS_10000_DISTANCE, 1);
							SingletonCustom<EndlessClearManager>.Instance.PlayClearDirection();
						}
					}
				}

				/*遅れて落下する定規が落下したかの判定*/
				if(mRuler[i].IsStop()){
					for(int j = 0; j < mPlayerNum; j++){
						//現在の定規と異なる定規で、定規が覚醒して落下状態だったときに落下状態の定規を加算する
						if(j != i && mRuler[j].IsDrop() && mDropFlg[j] == false){
							mDropFlg[j] = true;
						}
					}
				}

				//制限時間をを超えたら定規を落とす
				if(!mRuler[i].IsStandby()){
					// Counts down only once the ruler has left standby. At zero the ruler is
					// halted and the turn is decided at once.
					mTurnTime -= Time.deltaTime;
					if(mTurnTime <= 0.0f){
						mRuler[i].rigidbody.velocity			= Vector3.zero;
						ChangeChallengeNextTurn();
					}
				}
			}
		}

		//デバッグ
		RulerDebug();

		// The D key toggles the ruler debug mode.
		if(Input.GetKeyDown(KeyCode.D)){
			ClickRulerDebugButton();
		}
	}

	//チャレンジモード用のターン切り替えの処理
	void ChangeChallengeNextTurn(){
		if(mRuler[0].IsDrop() && mDropFlg[0]){
			//脱落した処理
			mGameEndFlg	= true;
			StartCoroutine(DestroyEraserEffect(2.5f));

			//ターンのアイコンを消す
			SingletonCustom<MainScreenManager>.Instance.HideTurnIcon(mPlayerNum);
		}else if(mRuler[0].isStageGoal()){
			//ゴール設定を持っているステージに到着した処理
			mGameEndFlg	= true;

			//ターンのアイコンを消す
			SingletonCustom<MainScreenManager>.Instance.HideTurnIcon(mPlayerNum);

			InitBounciness();

			//定規が止まった時点でステージコレクションに残すために定規にフラグを送る
			mGoalFlg	= true;

		}else{
			//次のターンに進む処理
			mNowTurn = 0;

			mRuler[mNowTurn].STATE_STANDBY(0);
		}

		// Range(0, 17) with ints returns 0–16, so the line plays on about one turn in 17 and never
		// after the game has ended.
		if(UnityEngine.Random.Range(0, 17) == 0 && mGameEndFlg == false){
			SingletonCustom<WordsManager>.Instance.PlayMessage(WordsManager.MessageType.MAIN);
		}
	}

	//ゴール判定に行く処理
	void CheckGoal(){
	}

	//次のターンに変わる処理
	void ChangeNextTurn(){
		// Multi-player turn change. It finds a ruler that has another resting on it, otherwise
		// advances in order, then spends stock for drops and checks for a winner.
		Debug.Log("ターン切り替えの処理");
		//ドロップ時のスパーク追加
		if(mRuler[mNowTurn].IsDrop() && mDropFlg[mNowTurn]){
			for(int i = 0; i < mPlayerNum; i++){
				if(i != mNowTurn && mRuler[i].IsDrop() && mDropFlg[i] == false){
					mRuler[i].STATE_APPER(0);
				}
			}
		}

		//一番下に位置した定規を探す
		int lowestRulerNo			= -1;
		// Starts high so that the first qualifying ruler wins the comparison.
		float hitColPosY			= 9999;

		for(int i = 0 ; i < mPlayerNum; ++i){
			if(mRuler[i].col_info != null){
				Collision eraserCol		= mRuler[i].col_info;

				//個数分計算
				for(int j = 0; j < eraserCol.contacts.Length; ++j){
					//Ruler下方向にベクトルを伸ばして位置を探す
					if(eraserCol.contacts[j].point.y > mRuler[i].transform.position.y){
						//最も低いRuler以外から下方向に存在するかをチェック
						//あるいはcol_return_infoがある
						if(hitColPosY > mRuler[i].transform.position.y || mRuler[i].col_return_info){
							// A ruler counts as carrying something when a contact point lies above
							// its centre by more than colPosDiff and the touching object's centre
							// sits higher than rulerPosDiff. For example, 0.02 and 0.01 above pass
							// with the defaults 0.015 and 0.008.
							float eraserPosYDiff	= eraserCol.contacts[j].point.y - mRuler[i].transform.position.y;
							float colPosYDiff		= eraserCol.gameObject.transform.position.y - mRuler[i].transform.position.y;

							//x軸,y軸どちらかが一定の値以上離れていたらエレベーターだと判定
							if(eraserPosYDiff > colPosDiff && colPosYDiff > rulerPosDiff){

								// The lowest qualifying ruler is kept, and a ruler with
								// col_return_info replaces the earlier choice even when it is
								// higher.
								hitColPosY			= mRuler[i].transform.position.y;
								lowestRulerNo		= i;
							}
						}
					}
				}
			}
		}

		//エレベーター方式は使用しない
		if(lowestRulerNo == -1){
			for(int i = 0; i < mPlayerNum; i++){
				//各プレイヤーのターンでの定規に乗った定規の数を初期化
				mRideEraserNum[i]				= 0;
			}

			//通常のターン制移行
			if(mBeforeRideFlg){
				// When a stack has just broken, rotation resumes after the turn saved in
				// before_trun, and the music restarts with the 0.4 setting.
				mNowTurn = before_trun + 1;
					SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
					SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00, true, 0.0f, 0.4f, 1.0f);
			}else{
				mNowTurn++;
			}

			// Wraps past the last player. With 3 players, turn 2 becomes 3 and then 0.
			mNowTurn = (mNowTurn <= (mPlayerNum -1)) ? mNowTurn : 0;
			before_ride_turn = -1;
			// −1 in ISRIDE_FLG means no stack. Otherwise the key holds the ride count.
			PlayerPrefs.SetInt("ISRIDE_FLG", -1);

			mBeforeRideFlg = false;
		}else{
			//エレベーター方式
			if(!mBeforeRideFlg){
				// The first stacked turn saves the turn to return to and restarts the music with
				// the 0.8 setting.
				mBeforeRideFlg = true;
				before_trun					= mNowTurn;
				SingletonCustom<AudioManager>.Instance.BgmStop(AudioManager.BGM_INDEX.MAX_NUM);
				SingletonCustom<AudioManager>.Instance.BgmPlay(AudioManager.BGM_INDEX.MAIN_00, true, 0.0f, 0.8f, 1.0f);
			}

			//一個前の定規も考慮する
			if(mBeforeRideFlg){
				// The same bottom ruler as last time keeps the turn and its ride count goes up by
				// one.
				if(lowestRulerNo == before_ride_turn){				//前のターンで一番下の定規が現在の一番下の定規と同じ
					Debug.Log("前のターンで一番下の定規が現在の一番下の定規と同じ");
					mNowTurn = lowestRulerNo;
					mRideEraserNum[mNowTurn]++;
				}else{
					Debug.Log("前のターンの一番下の定規が現在の一番下の定規と違うとき");
					int beforeRulerNo = -1;

					//前の定規がまだ上に乗っているかどうか一番下の定規と違うとき
					if(before_ride_turn != -1 && mRuler[before_ride_turn].col_info != null){
						//上の定規
						Collision beforeEraserCol		= mRuler[before_ride_turn].col_info;
						for(int j = 0; j < beforeEraserCol.contacts.Length; ++j){
							Debug.Log(
							          "当たっている箇所のポジションのY: "
							          + beforeEraserCol.contacts[j].point.y
							          + "¥n 現在の定規のポジションのY      :"
							          + mRuler[before_ride_turn].transform.position.y);
							//Ruler上方向にベクトルを伸ばして位置を探す
							if(beforeEraserCol.contacts[j].point.y > mRuler[before_ride_turn].transform.position.y &&
							   beforeEraserCol.gameObject.transform.position.y > mRuler[before_ride_turn].transform.position.y){
								//x軸,y軸どちらかが一定の値以上離れていたらエレベーターだと判定
								float eraserPosYDiff	= beforeEraserCol.contacts[j].point.y - mRuler[before_ride_turn].transform.position.y;
								if(eraserPosYDiff > colPosDiff){
									beforeRulerNo		= before_ride_turn;
								}
							}
							if(beforeRulerNo != -1){break;}
						}

						if(beforeRulerNo != -1){
							Debug.Log("○ターンを強制的に前の定規に変更");
							mNowTurn = beforeRulerNo;
							mRideEraserNum[mNowTurn]++;
							before_ride_turn = beforeRulerNo;
						}else{
							Debug.Log("○前の定規がすでに乗っていないので、通常通り一番下の定規に変更");
							mNowTurn = lowestRulerNo;
							mRideEraserNum[mNowTurn]++;
							before_ride_turn = lowestRulerNo;
						}
					}else{
						mNowTurn = lowestRulerNo;
						mRideEraserNum[mNowTurn]++;
						before_ride_turn = lowestRulerNo;
					}
				}
			}else{
				mNowTurn = lowestRulerNo;
				mRideEraserNum[mNowTurn]++;
				before_ride_turn = lowestRulerNo;
			}

			for(int i = 0; i < mPlayerNum; i++){
				//各プレイヤーのターンでの定規に乗った定規の数を初期化
				if(i != mNowTurn){
					mRideEraserNum[i]				= 0;
				}
			}

			// With 3 stock, a fourth turn in a row under a stack drops the bottom ruler 7 units,
			// which takes it out of play.
			if(mRideEraserNum[mNowTurn] > PLAYER_ERASER_NUM){
				//一番下の定規がストックを使い切ったとき
				mRuler[mNowTurn].transform.position -= new Vector3(0.0f, 7.0f, 0.0f);

				//１人用の場合表示しない
				if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 0 && mPlayerNum != 2){
					SingletonCustom<MainScreenManager>.Instance.ShowNoStock(mNowTurn);
				}
			}

			PlayerPrefs.SetInt("ISRIDE_FLG", mRideEraserNum[mNowTurn]);
		}

		/* 定規が落ちた数を初期化 */
		mDropEraserNum				= 0;
		mEndEraserNum				= 0;

		for(int i = 0; i < mPlayerNum; i++){
			//定規が落ちた数を加算
			if(mRuler[i].IsDrop() && mDropFlg[i]){
				// Counts rulers whose drop has been recorded, and those that are out because their
				// stock is used up.
				mDropEraserNum++;
			}

			if(mStockEraserNum[i] <= 0 && mDropFlg[i]){
				//脱落した定規の数
				mEndEraserNum++;
				SingletonCustom<MainScreenManager>.Instance.ShowNoStock(i);
			}else{
				//勝利したプレイヤー
				mWinPlayer = (PLAYER_TYPE)i;
			}
		}

		//脱落した定規の数が定規の人数-1と一致したら
		if(mEndEraserNum >= (mPlayerNum - 1)){
			//ゲーム終了
			mGameEndFlg					= true;
			
			// Restores ruler strength for the end of the game and hides the turn icons.
			StartCoroutine(DestroyEraserEffect(2.5f));
			SingletonCustom<MainScreenManager>.Instance.HideTurnIcon(mPlayerNum);
			InitBounciness();

			return;
		}

		//落下した定規を減らして場外にいた定規を表示
		if(mDropEraserNum >= (mPlayerNum - 1)){
			for(int i = 0; i < mPlayerNum; i++){
				//自分の座標以上に定規がいたらを落下した判定にする
				if(mDropFlg[i]){
					//ストックを減らす
					mStockEraserNum[i]--;

					//落ちている定規はストックを減らす演出
					if(mStockEraserNum[i] >= 0){
						// Guarded because stock can reach −1, which is not a valid icon index.
						mStockEraser[i, mStockEraserNum[i]].SetActive(false);
					}

					mDropFlg[i]			= false;

					//ストックの表示がライン状態だったら戻す
					SingletonCustom<MainScreenManager>.Instance.ShowMaxStockIcon(false);
				}
				
				//場外にいた定規をその場に表示
				if(mStockEraserNum[i] >= 0 && mDropFlg[i] == false){
					mRuler[i].STATE_APPER(0);
				}
			}
		}

		//停止した定規ならターン開始
		if(mRuler[mNowTurn].IsStop()){
			// A stopped ruler starts its turn. If the chosen ruler has dropped, the turn moves on
			// by one, wrapping, and only that next ruler is checked.
			mRuler[mNowTurn].STATE_STANDBY(0);
		}else if( mRuler[mNowTurn].IsDrop() && mDropFlg[mNowTurn]){
			mNowTurn++;
			
			if(mNowTurn > (mPlayerNum - 1)){
				mNowTurn = 0;
			}
			
			if(mRuler[mNowTurn].IsStop()){
				mRuler[mNowTurn].STATE_STANDBY(0);
			}
		}
		// The multi-tap effect marks a ruler that has col_return_info, unless that ruler is still
		// appearing.
		if(mRuler[mNowTurn].col_return_info != null && !mRuler[mNowTurn].IsApper()){
			mMultiTapEffect.Stop();
			mMultiTapEffect.transform.position = mRuler[mNowTurn].transform.position;
			mMultiTapEffect.transform.rotation = Quaternion.Euler(0, mRuler[mNowTurn].transform.eulerAngles.y, 0);
			mMultiTapEffect.Play();
		}else{
			mMultiTapEffect.Stop();
		}

		// Resets the shot timer for the new turn.
		mTurnTime	= TURN_TIME_LIMIT;
	}

	//定規を撃てるようにする
	public void STATE_RULER_APPER(){
		for(int i = 0; i < mPlayerNum; i++){
			mRuler[i].STATE_APPER(0);
		}

		//一人用
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			mSingleStartFlg	= true;
		}
		mRulerDefPos		= mRuler[0].transform.position;

		if(GameSaveData.GetContinueFlg()){
			mRulerDefPos		= PlayerPrefsCustom.GetVector3("SAVE_RULER_DEF_POS");
		}

		//カメラとフロア初期化
		ChaseStageCamera(mRuler[0].transform.position);
		SingletonCustom<FloorManager>.Instance.MoveFloor(mRuler[0].transform.position);
	}

	/// <summary>
	/// Reruns Start to reset counters and reload save data. It then puts ruler 0 back at its launch
	/// pose with no motion and gives it the turn.
	/// </summary>
	public void STATE_CONTINUE_RULER_APPEAR(){
		Start();
		mRuler[0].STATE_STANDBY(0);
		mNowTurn = 0;

		mRuler[0].transform.position = prevRulerPos;
		mRuler[0].rigidbody.velocity = Vector3.zero;
		mRuler[0].rigidbody.angularVelocity = Vector3.zero;
		mRuler[0].transform.rotation = prevRulerRotation;

		// The effect is shown again only if ruler 0 had col_return_info when it was launched.
		if(isContinueVideoAdDeskEdge){
			mMultiTapEffect.gameObject.SetActive(true);
		}
	}

	//パックの方向を指し示すベクトルの生成込みの処理
	public void PuckArrowSetting(Vector3 _pos){
		int FindCameraNo	= FindCamera();

		//座標設定
		CalcManager.mCalcVector3	= SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[FindCameraNo].WorldToScreenPoint (_pos));
		mPuckArrow.transform.position				= CalcManager.mCalcVector3;

		//ベクトルラインの縦幅
		mPuckArrowDefScale							= mPuckArrowDefScaleBuf / (m3DCamera[FindCameraNo].fieldOfView / Define.CAMERA_DEF_SIZE);
	}

	//ガイドラインの処理
	public void ShowGuideLine(){
		int FindCameraNo	= FindCamera();

		//移動値から軌道線のベクトルを求める

		mGuideLineColorTime	+= Time.deltaTime;
		mGuideLineColor.a	= 0.2f + Mathf.Abs(Mathf.Cos(mGuideLineColorTime * 2.0f)) * 0.6f;
		mGuideLineColor.a	= 0.0f;
		mGuideLine.SetColors(mGuideLineColor, mGuideLineColor);
		mGuideLineRefraction.SetColors(mGuideLineColor, mGuideLineColor * 0.0f);
		
		//最初の座標を指定
		mGuideLineStartPos					= mRuler[mNowTurn].transform.position;
		// Raised by 0.05 so the line is drawn above the ruler's centre.
		mGuideLineStartPos.y				+= 0.05f;
		mGuideLine.SetPosition(0, mGuideLineStartPos);
		
		//タッチのベクトルから角度を取ってくる
		if(!mMultiTouchFlg){
			// Angle of the drag in screen space. One finger uses finger 0's move point against its
			// down point, and two fingers use the midpoints.
			CalcManager.mCalcVector3.y				= Mathf.Atan2(
				SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0).y - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0).y,
				SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MOVE, 0).x - SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0).x
			);
		}else{
			CalcManager.mCalcVector3.y				= Mathf.Atan2(
				mNowTouchPos.y - mFirstTouchPos.y,
				mNowTouchPos.x - mFirstTouchPos.x
			);
		}

		//軌道線を設定
		CalcManager.mCalcVector3.x				= Mathf.Cos(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.z				= Mathf.Sin(CalcManager.mCalcVector3.y);
		CalcManager.mCalcVector3.y				= 0;
		CalcManager.mCalcVector3				*= -1;

		//ガイドラインのスクリーン上の座標を決めるのに必要
		mPuckScreenPos					= SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[FindCameraNo].WorldToScreenPoint(mRuler[mNowTurn].transform.position));
		
		mGuideLine.SetPosition(1, mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH);

		mGuideLineRefraction.gameObject.SetActive(mGuideLine.gameObject.activeSelf);
		
		//軌道線を設定
		mGuideLineRefraction.SetPosition(0, mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH);
		mGuideLineRefraction.SetPosition(1, mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH + (CalcManager.mCalcVector3 * GUIDE_LINE_REFRACTION_LENGTH * 0.5f));


		mGuideHitScreenPos			= SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[FindCameraNo].WorldToScreenPoint(mGuideLineStartPos + CalcManager.mCalcVector3 * GUIDE_LINE_CHECK_LENGTH));

		//ヒットした座標ベクトルの角度を割り出す
		mPuckArrow.transform.rotation	= Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(mPuckScreenPos.y - mGuideHitScreenPos.y, mPuckScreenPos.x - mGuideHitScreenPos.x) + 90);
	}

	/*
		カメラの処理
	*/
	//現在のスクリーンを取得
	int FindCamera(){
		int i_ret			= 0;

		for(int i = 0; i < m3DCamera.Length; i++){
			if(m3DCamera[i].gameObject.activeSelf){
				i_ret	= i;
			}
		}

		return i_ret;
	}

	//カメラをステージ上の定規に追従する
	void ChaseStageCamera(Vector3 _pos){
		for(int i = 0; i < m3DCamera.Length; i++){
			// Each camera keeps its own height and follows the ruler only in x and z.
			m3DCamera[i].transform.position			= new Vector3(_pos.x, m3DCamera[i].transform.position.y, _pos.z);
		}
	}

	/*
		定規の座標処理
	*/
	//定規の情報をセットアップ
	public void SetRuler(MainObjectRuler[] _ruler){
		// Only the first mPlayerNum rulers are numbered, so SetPlayerNum has to come first.
		mRuler = _ruler;

		for(int i = 0; i < mPlayerNum; i++){
			mRuler[i].SetPlayerNo(i);
		}
	}

	//ターゲットの定規を移動する判定
	IEnumerator _MoveTargetEraser(float _waitTime = 0){
		// After the delay, marks the enemy ruler as moved and clears mEnemyMoveFlg.
		yield return new WaitForSeconds(_waitTime);

		mEnemyMoveFlg				= false;
		mMoveFlg[ENEMY_NO]			= true;
	}

	//マルチタップの表示
	public void MultiTapEffectDisplay(int playerNo){
		// With fewer than two touches the effect follows the ruler's yaw. With two it faces the
		// pull direction. Play is called every frame from TouchEraser.
		if(mRuler[playerNo].col_return_info != null){
			if(SingletonCustom<TouchManager>.Instance.GetTouchCount() < 2){
				mMultiTapEffect.transform.position = mRuler[mNowTurn].transform.position;
				mMultiTapEffect.transform.rotation = Quaternion.Euler(0, mRuler[playerNo].transform.eulerAngles.y, 0);
			}else{
				Vector3 dirVector 	= (mFirstTouchPos - mNowTouchPos).normalized;
				float angle			= Mathf.Atan2(dirVector.y, dirVector.x) * Mathf.Rad2Deg + 90;
				mMultiTapEffect.transform.position = mRuler[mNowTurn].transform.position;
				mMultiTapEffect.transform.rotation = Quaternion.Euler(0, -angle, 0);
			}
		}

		mMultiTapEffect.Play();
	}

	public void StopMultiTapEffect(){
		mMultiTapEffect.Stop();
		// Clear also removes particles already emitted.
		mMultiTapEffect.Clear();
	}

	//タッチ判定などを含む定規の挙動の処理
	void TouchEraser(int _playerNo){
		//マルチタップの表示
		MultiTapEffectDisplay(_playerNo);

		//タッチを触れた時の初期化
		if(SingletonCustom<TouchManager>.Instance.CheckTouchDown(0) || SingletonCustom<TouchManager>.Instance.CheckTouchDown(1)){
			//2本指同時押しの場合、かつ乗っていない定規の場合
			if(SingletonCustom<TouchManager>.Instance.GetTouchCount() >= 2 && mRuler[_playerNo].col_return_info != null){
				// Two-finger mode needs two touches and a ruler with col_return_info. The anchor
				// is the midpoint of the two fingers.
				mMultiTouchFlg				= true;
				//2本指の場合のタッチの最初の座標は2本指の中心
				mFirstTouchPos				= (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) + SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 1)) / 2;
			}else if(!mTouchFlg){
				mMultiTouchFlg				= false;
				mFirstTouchPos				= SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0);
			}

			mTouchFlg				= true;
		}
		
		//指一本の場合の処理
		//複数タッチで追尾する定規の判定 必ずタッチof(0)からとる
		//乗っていない定規が対象になる
		
		if(SingletonCustom<TouchManager>.Instance.GetTouchCount() == 1){
			PuckArrowSetting(mRuler[_playerNo].transform.position);
			
			//タッチ座標更新
			mMultiTouchDeleteTime	-= (mMultiTouchDeleteTime > 0) ? Time.deltaTime : 0;
			
			if(mMultiTouchDeleteTime <= 0){
				mMultiTouchFlg		= false;
			}
			
			if(!mMultiTouchFlg){
				mNowTouchPos		= SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0);
				mPuckArrow.ColorB	= 1.0f;
				mPuckArrow.ColorG	= 1.0f;
				mPuckArrow.ColorR	= 1.0f;
			}
			//指二本の場合の処理
		}else if(SingletonCustom<TouchManager>.Instance.GetTouchCount() == 2 && mRuler[_playerNo].col_return_info != null){
			PuckArrowSetting(mRuler[_playerNo].transform.position);
			
			//左右には動かない限定で、定規の直線状にしか引っ張りが効かない限定
			//タッチ座標更新
			mNowTouchPos				= (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) + SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 1)) / 2;
			mMultiTouchDeleteTime 	 = RE_MULTITAP_CANSEL_TIME;

			if(PlayerPrefs.GetInt("CHALLENGE_MODE_FLG") == 0){
				mPuckArrow.ColorB	= 1.0f;
				mPuckArrow.ColorG	= 0.5f;
				mPuckArrow.ColorR	= 0.5f;
			}else{
				mPuckArrow.ColorB	= 0.3f;
				mPuckArrow.ColorG	= 1.0f;
				mPuckArrow.ColorR	= 0.1f;
			}
		}
	}
	
	//巨大化した定規の解除
	public IEnumerator DestroyEraserEffect(float _waitTime = 0){
		// Rulers are restored only in single mode, after the delay.
		yield return new WaitForSeconds(_waitTime);

		//1人用
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			for(int i = 0; i < mPlayerNum; i++){
				mRuler[i].DestroyEffect();
			}
		}
	}

	/*
		処理に必要な計算
	*/
	//スクリーンタッチとスクリーン上定規位置のベクトル計算後のベクトルの外積を求める処理 返値 左右を決める数値
	float GetEraserRot(){
		// Side value for spin. It is the 2D cross product of the pull direction and the direction
		// from the current touch to the ruler's on-screen position, and its sign decides which way
		// the ruler turns.
		for(int i = 0; i < m3DCamera.Length; i++){
			if(m3DCamera[i].gameObject.activeSelf){
				CalcManager.mCalcInt	= i;
			}
		}

		//ワールド座標にスクリーン上のタッチスクリーンを求める
		Vector3 normalVec, touchVec;


		Vector3 touchDiffVec			= mFirstTouchPos - mNowTouchPos;
		normalVec						= touchDiffVec.normalized;

		//現在の定規のスクリーン座標をスクリーン座標からワールド座標をにして算出
		touchVec		= (SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().camera.ScreenToWorldPoint(m3DCamera[CalcManager.mCalcInt].WorldToScreenPoint(mRuler[mNowTurn].gameObject.transform.position)) - mNowTouchPos).normalized;

		//ベクトルの外積で回転に使用する左右の値を決めている
		CalcManager.mCalcFloat		= CalcManager.Vec2Cross(normalVec, touchVec);
		return CalcManager.mCalcFloat;
	}

	/*
		セーブを行う処理
	*/
	//定規移動、落下のフラグ
	public void SaveGameInfo(){
		// Writes the keys that Start and STATE_RULER_APPER read on a continue, so the key names on
		// both sides must match.
		for(int i = 0; i < mPlayerNum; i++){
			PlayerPrefs.SetInt("SAVE_RULER_MOVEFLG" + i, System.Convert.ToInt32(mMoveFlg[i]));
			PlayerPrefs.SetInt("SAVE_RULER_DROPFLG" + i, System.Convert.ToInt32(mDropFlg[i]));
		}

		PlayerPrefs.SetInt("SAVE_ALLRULER_STOPFLG", System.Convert.ToInt32(mAllEraserStopFlg));
		PlayerPrefs.SetInt("SAVE_ALLRULER_DROPFLG", System.Convert.ToInt32(mAllEraserDropFlg));

		PlayerPrefsCustom.SetVector3("SAVE_RULER_DEF_POS", mRulerDefPos);

		GameSaveData.SetSaveNowTime(sceneMain.GetStopWatchTime());
		PlayerPrefs.Save();
	}

	/*
		ゲッター・セッター
	*/
	//定規の跳ね返り力初期化
	void InitBounciness(){
		//定規のスピード、回転、向きのパワー設定
		if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS && GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE){
			rulerSpeedMax		= RulerStatusManager.GetRulerStatus((int)GameSaveData.GetPlayMode()).mSpeed;
			rulerSpeed[0]		= RulerStatusManager.GetRulerStatus((int)GameSaveData.GetPlayMode()).mSpeed;
		}else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseRulerNo()).mSpeed;
			rulerSpeed[0]		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseRulerNo()).mSpeed;

			if(GameSaveData.GetContinueFlg()){
				rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(PlayerPrefs.GetInt("SAVE_RULER_NO")).mSpeed;
				rulerSpeed[0]		= RulerStatusManager.GetEndlessRulerStatus(PlayerPrefs.GetInt("SAVE_RULER_NO")).mSpeed;
			}
		}else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){
			rulerSpeedMax		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseChallengeRulerNo()).mSpeed;
			rulerSpeed[0]		= RulerStatusManager.GetEndlessRulerStatus(RulerStatusManager.GetUseChallengeRulerNo()).mSpeed;
		}
		// Each turn may add a tenth of the 30% extra strength. For example, a speed of 200 gives
		// (260 − 200) / 10 = 6.
		rulerSpeedAdd[0]	= (rulerSpeedMax * maxStrong - rulerSpeedMax) / maxStrongTurn;
	}

	//定規情報
	public MainObjectRuler GetRuler(int _no){
		return mRuler[_no];
	}

	//プレイヤー人数のセット
	public void SetPlayerNum(int _num){
		// Call after Start and before SetRuler: Start resets the count, and SetRuler numbers
		// rulers by it.
		mPlayerNum = _num;
	}

	//プレイヤー人数の取得
	public int GetPlayerNum(){
		return mPlayerNum;
	}
	//ゲームオーバーフラグ
	public bool GetGameOverFlg(){
		return mGameOverFlg;
	}

	//ゲームクリアーフラグ
	public bool GetGameClearFlg(){
		return mGameClearFlg;
	}

	//ゲームスタートフラグ
	public void SetGameStartFlg(bool _flg){
		mGameStartFlg	= _flg;
	}
	//ゲームスタートフラグ
	public bool GetGameStartFlg(){
		return mGameStartFlg;
	}

	//ガイドラインの長さのスケール
	public void GuideLineLengthen(float _mag){
		// Compounds: two calls with 2 turn the 6-unit line into 24.
		GUIDE_LINE_CHECK_LENGTH	*= _mag;
	}

	//現在のターンのプレイヤーを変更
	public void SetNowTurn(PLAYER_TYPE _player){
		// PLAYER_TYPE values equal ruler indices, so NONE stores −1.
		mNowTurn	= (int)_player;
	}
	public int	GetNowTurn(){
		return mNowTurn;
	}

	//勝ったプレイヤーを返す
	public PLAYER_TYPE GetWinPlayer(){
		return mWinPlayer;
	}

	//対戦終了のフラグをセット
	public void SetGameEndFlg(bool _value){
		mGameEndFlg	= _value;
	}

	//対戦終了のフラグを返す
	public bool GetGameEndFlg(){
		return mGameEndFlg;
	}

	//定規移動のフラグ
	public void SetEraserMoveFlg(int _eraserNo, bool _flg){
		mMoveFlg[_eraserNo]	= _flg;
	}
	public bool GetEraserMoveFlg(int _eraserNo){
		return mMoveFlg[_eraserNo];
	}

	public void SetEraserStandBy(int _eraserNo){
		mRuler[_eraserNo].STATE_STANDBY(0);
	}
	public bool IsEraserStandBy(int _eraserNo = 0){
		return mRuler[_eraserNo].IsStandby();
	}

	//ゴールフラグ
	public void SetGoalFlg(bool _value){
		mGoalFlg = _value;
	}
	public bool IsGoal(){
		return mGoalFlg;
	}

	public Vector3 GetRulerPos(int _playerNo){
		return mRuler[_playerNo].transform.position;
	}

	public Vector3 GetRulerLocalPos(int _playerNo){
		return mRuler[_playerNo].transform.position;
	}

	//定規間の距離を算出する
	public float DistanceRuler(Vector3 targetPos){
		// Measured from ruler 0 only.
		return Vector3.Distance(targetPos, mRuler[0].transform.position);
	}

	//次のステージに移ります
	public void DebugNextAreaButton(){
		// Debug: in single mode only, ends the round with player 1 as winner.
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			mGameEndFlg	= true;
			mWinPlayer	= PLAYER_TYPE.PLAYER_1;
			
			StartCoroutine(DestroyEraserEffect(2.5f));
		}
	}

	//+10m
	public void DebugAdd10AreaButton(){
		if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1){
			mGameEndFlg	= true;
			mWinPlayer	= PLAYER_TYPE.PLAYER_1;

			StartCoroutine(DestroyEraserEffect(2.5f));
			// Same as above, and also adds 10 to the saved endless distance.
			GameSaveData.SaveEndlessNowData(GameSaveData.LoadEndlessNowData() + 10);
		}
	}

	/*
		デバッグ用のボタン処理
	*/
	//定規を重ねる
	public void OverlapRuler(){
		// Debug: stacks living rulers one unit apart in local height, each turned 40 degrees more
		// than the one before.
		for(int i = 0; i < mPlayerNum; i++){
			if(!mRuler[i].IsDeath()){
				mRuler[i].transform.localPosition		= new Vector3(0, i, 0);
				mRuler[i].transform.rotation			= Quaternion.Euler(new Vector3(0, i * 40, 0));
			}
		}
	}

	//重力を切る(aボタン)
	public void DebugFlyRulerButton(){
		// Debug: toggles gravity on ruler 0.
		if(mRuler[0].rigidbody.useGravity){
			mRuler[0].rigidbody.useGravity = false;
		}else{
			mRuler[0].rigidbody.useGravity = true;
		}
	}

	//やり直しボタン(bボタン)
	public void DebugRestartButton(){
		// Toggles the flag that DebugReturnFallenRuler checks.
		if(DebugFlg){
			DebugFlg				= false;
		}else{
			DebugFlg				= true;
		}
	}

	void DebugReturnFallenRuler(){
		if(DebugFlg){
			// More than 5 units below the start height puts ruler 0 back at its launch point,
			// stopped and unrotated.
			if(mRuler[0].transform.position.y < (mRulerDefPos.y - 5.0f)){
				mRuler[0].transform.position 	= prevRulerPos;
				mRuler[0].rigidbody.velocity = Vector3.zero;
				mRuler[0].rigidbody.angularVelocity = Vector3.zero;
				mRuler[0].transform.rotation	= Quaternion.identity;
			}
		}
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.blue;
		// Editor marker at the best endless distance, the same point as the max-distance line.
		Gizmos.DrawWireSphere(new Vector3(mRulerDefPos.x, mRulerDefPos.y, mRulerDefPos.z + (GameSaveData.GetEndlessMaxScore() / 10)), 0.6f);
	}


	[SerializeField] private Scene_Main sceneMain;
	private Vector3		mRulerDefPos;						//初期の定規の場所

	private bool isContinueVideoAdDeskEdge;

	//以下、デバッグ用のプログラム
	private bool		DebugFlg;							//落下時に元の位置へ戻すデバッグのフラグ
	private bool		mRulerDebug;						//定規のデバッグ操作のフラグ

	/*
		定規のデバッグ処理
	*/
	//定規のデバッグ用処理
	bool		RulerDebug(){
		// While debug mode is on, holding a touch drives ruler 0 flat by the touch's offset from
		// the screen centre × 0.03. For example, 100 px right of centre gives 3 units/s in x.
		if(mRulerDebug){
			if(SingletonCustom<TouchManager>.Instance.TouchFlg(0)){
				CalcManager.mCalcVector3.x			= SingletonCustom<GlobalCameraManager>.Instance.GetWidth() * 0.5f;
				CalcManager.mCalcVector3.y			= SingletonCustom<GlobalCameraManager>.Instance.GetHeight() * 0.5f;
				CalcManager.mCalcVector3.z			= 0;
				CalcManager.mCalcVector3			= Vector3.Normalize(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) - CalcManager.mCalcVector3) * Vector3.Distance(SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0), CalcManager.mCalcVector3) * 0.03f;

				CalcManager.mCalcVector3.z			= CalcManager.mCalcVector3.y;
				CalcManager.mCalcVector3.y			= 0;

				mRuler[0].rigidbody.velocity		= CalcManager.mCalcVector3;
			}
		}

		return mRulerDebug;
	}

	//GUI
	[SerializeField] private GameObject DebugGUI;

	/// <summary>
	/// Shows the debug GUI if hidden and hides it if shown.
	/// </summary>
	void GUIDebug(){
		if(DebugGUI.activeSelf){
			DebugGUI.SetActive(false);
		}else{
			DebugGUI.SetActive(true);
		}
	}

	LineRenderer		mLineRenderer;

	public void		ClickRulerDebugButton(){
		// Stops ruler 0, toggles debug mode, and keeps gravity off while the mode is on. Turning
		// the mode on lifts the ruler to local height 2.
		mRuler[0].rigidbody.velocity		= CalcManager.mVector3Zero;
		mRulerDebug = ! mRulerDebug;
		mRuler[0].rigidbody.useGravity = ! mRulerDebug;

		if(mRulerDebug){
			mRuler[0].transform.localPosition	= new Vector3(mRuler[0].transform.localPosition.x, 2, mRuler[0].transform.localPosition.z);
		}
	}
}
