/*
 * Runs one state at a time per component. SetState stores an optional one-time init and a
 * per-frame update, and Update calls the init once and then the update each frame while adding to
 * mStateTime. A static pause level shared by all instances makes Update skip any state not set as
 * pause-through, and a positive mIntervalTime is counted down before anything runs. Start calls
 * Init and then Resume, and each later enable calls Resume again.
 */
using UnityEngine;

//==============================
// ステート管理基底クラス
//==============================
public class StateBaseClass : MonoBehaviour
{
	public enum PAUSE_LEVEL {
		NONE,
		GAME,
	}

	public delegate void StateMethod();

	private static PAUSE_LEVEL	mPauseLevel = PAUSE_LEVEL.NONE;	// 現在のポーズレベル

	protected float		mStateTime;			// 現在のステートの経過時間
	protected float		mIntervalTime;		// ステートを実行するまでの待ち時間
	private StateMethod	mStateInit;			// ステート初期化（一度だけ）
	private StateMethod	mState;				// ステート更新（毎フレーム）
	private bool		mPauseThroughFlg;	// ポーズ中も実行するか
	private bool		mInitFlg;

	protected float DELTA_TIME {
		get { return Time.deltaTime; }
	}

	//---------------------------------
	// 初期化（最初の一度だけ）
	//---------------------------------
	public virtual void Init() {}

	//---------------------------------
	// 再開（有効になる度）
	//---------------------------------
	public virtual void Resume() {}

	protected void Start() {
		// Unity runs OnEnable before Start, so on the first enable the flag is still false and
		// Resume runs only once, from here.
		mInitFlg = true;
		Init();
		Resume();
	}

	protected void OnEnable() {
		if( mInitFlg ){
			Resume();
		}
	}

	//---------------------------------
	// 更新
	//---------------------------------
	protected void Update() {
		if( !mPauseThroughFlg && CheckPauseFlg( PAUSE_LEVEL.GAME ) ){
			return;
		}
		if( mIntervalTime > 0.0f ){
			mIntervalTime -= DELTA_TIME;
			return;
		}
		if( mStateInit != null ){
			// The init is cleared before it runs, so an init that calls SetState leaves its new
			// init in place; the frame then stops so the new state starts on the next update.
			StateMethod init = mStateInit;
			mStateInit = null;
			init();
			if( mStateInit != null || mIntervalTime > 0.0f ){
				return;
			}
		}
		if( mState != null ){
			// Time is added before the call, so the first update call already sees one frame's
			// delta rather than 0.
			mStateTime += DELTA_TIME;
			mState();
		}
	}

	//---------------------------------
	// ステート設定（_pauseThrough : ポーズ中も実行する）
	//---------------------------------
	public void SetState( StateMethod _state ) {
		SetState( null, _state, false );
	}

	public void SetState( StateMethod _state, bool _pauseThrough ) {
		SetState( null, _state, _pauseThrough );
	}

	public void SetState( StateMethod _init, StateMethod _state ) {
		SetState( _init, _state, false );
	}

	public void SetState( StateMethod _init, StateMethod _state, bool _pauseThrough ) {
		mStateInit = _init;
		mState = _state;
		mPauseThroughFlg = _pauseThrough;
		// Only the state timer is reset here; a pending mIntervalTime is left as it is.
		mStateTime = 0.0f;
	}

	public bool IsState( StateMethod _state ) {
		return mState == _state;
	}

	public StateMethod GetState() {
		return mState;
	}

	//---------------------------------
	// ポーズ
	//---------------------------------
	public static void SetPauseFlg( PAUSE_LEVEL _level ) {
		mPauseLevel = _level;
	}

	public static bool CheckPauseFlg( PAUSE_LEVEL _level ) {
		// NONE never counts as paused; a GAME check is true whenever the current level is GAME or
		// higher.
		return _level != PAUSE_LEVEL.NONE && mPauseLevel >= _level;
	}
}
