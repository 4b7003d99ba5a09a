/*
 * Runs one player's piece through a state machine inherited from StateBaseClass. The piece
 * appears, waits in standby while it is that player's turn, watches its speed until it settles,
 * and switches to drop when it touches a GoalCheck collider. Each state is a pair of init and
 * per-frame methods passed to SetState, and public STATE_ methods let other code start states.
 * Collision and trigger callbacks record goal, return-area and contact info that the states and
 * other classes read. Init must run first, and the number given to SetPlayerNo selects the colours
 * and save keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//==============================
// 消しゴムクラス
//==============================
public class MainObjectRuler : StateBaseClass
{
	/// <summary>
	/// Speed at or below this counts as stopped. Speed is taken as CalcManager.Length between the
	/// zero vector and the rigidbody velocity.
	/// </summary>
	private const float STOP_SPEED = 0.01f;		// 停止速度
	private const float STOP_POS_Y = 3.0f;		// 停止位置

	/// <summary>
	/// Written to mIntervalTime by Death and STATE_DROP.
	/// </summary>
	private const float DROP_INTERVAL = 2.0f;	// 失格を言い渡す時のインターバル時間

	private const float STANDBY_DERAY = 1.0f;	// 待機状態に移行する際の遅延時間
	/// <summary>
	/// Seconds the appear state lasts, compared with mStateTime, before a fresh (non-continue) game
	/// moves on.
	/// </summary>
	private const float APPER_TIME	= 0.3f;		// アピアタイム

	/// <summary>
	/// Indexed by mPlayerNo, so player numbers must lie in 0 to 3; filled in Init.
	/// </summary>
	private Color[]					mPlayerColor = new Color[4];

	/// <summary>
	/// Captured in Init and restored by ResetRuler on each later respawn.
	/// </summary>
	private Vector3					mDefPos;						// デフォルトの初期出現位置
	private Quaternion				mDefRot;						// デフォルトの回転

	public ParticleSystem			mCrashWaveEffect = null;		// 衝突した際の波エフェクト
	public ParticleSystem			mDeathEffect	= null;			// 落下した際のエフェクト
	public ParticleSystem			mApperEffect	= null;			// 出現時のエフェクト
	public ParticleSystem			mAfterEffect	= null;			// 移動後のエフェクト
	public ParticleSystem			mTurnEffect		= null;			// 手番切り替え時のエフェクト
	public ParticleSystem			mBossEffect		= null;			// ボスを使う時のエフェクト
	private bool					mDeathFlg;
	/// <summary>
	/// False after Init, so the first ResetRuler only plays the appear effect and sets this flag;
	/// every later call also resets the pose.
	/// </summary>
	private bool					mEraserResetFlg;				// 消しゴムのリセットフラグ
	private int						mPlayerNo;						// プレイヤーナンバー

	/// <summary>
	/// Last collision with a Parts or TargetPack object, cleared when such a contact ends.
	/// </summary>
	public Collision				col_info;						// Collider情報格納変数
	/// <summary>
	/// Set while inside a ReturnCheck trigger. While it is set, standby swaps the turn effect for
	/// the multi-tap effect.
	/// </summary>
	public Collider					col_return_info;				// ReturnCheckCollider情報格納変数
	private bool					isGoal;							// ゴール判定フラグ
	private bool					isRide;							// 建物に乗った判定フラグ

	private GameObject				parts_center_obj;				// 消しゴムの存在している座標を取得するオブジェクト
	private Vector3					origin_pos;						// ルーラーの初期位地

	private GameObject				objectParentObj;				// 動かすオブジェクトをまとめる親オブジェクト

	//---------------------------------
	// 初期化
	//---------------------------------
	public override void Init()
	{
		// Without a PlayerManager instance the method leaves every field unset.
		if( SingletonCustom<PlayerManager>.Instance == null ){
			return;
		}

		objectParentObj = transform.FindChild("Object").gameObject;

		mDefPos		= transform.position;
		mDefRot		= transform.rotation;
		mDeathFlg = false;
		isGoal = false;
		mEraserResetFlg = false;

		// Moving these effects under the PlayerManager keeps them from following this object's
		// transform. For the same reason DestroyEffect has to remove them separately.
		mCrashWaveEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
		mDeathEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
		mApperEffect.transform.parent = SingletonCustom<PlayerManager>.Instance.transform;
		gameObject.rigidbody.velocity = Vector3.zero;

		// Colour components run from 0 to 1, hence the division by 255.
		mPlayerColor[0] = new Color(0.0f, 255.0f / 255.0f, 0.0f);
		mPlayerColor[1] = new Color(255.0f / 255.0f, 0.0f, 0.0f);
		mPlayerColor[2] = new Color(0.0f, 33.0f / 255.0f, 255.0f / 255.0f);
		mPlayerColor[3] = new Color(255.0f / 255.0f, 227.0f / 255.0f, 0.0f);

		parts_center_obj = transform.FindChild("Object").gameObject;
	}

	//--------------------------------------------
	// エラーを考慮し、入れておく関数を追加
	//--------------------------------------------
	public void ChangeEraserColor_Select(){}
	public void ChangeEraserColor_Select(int _multiSelectTurnNo){}
	//-----
	//  消しゴムの出現【開始】
	//-----
	public void STATE_APPER( float _waitTime = 0)
	{
		ChangeEraserColor_Select();

		// 次の手番を調べる
		CheckTurn();

		// The wait time is handed to the base class through mIntervalTime.
		mIntervalTime = _waitTime;
		mDeathFlg = false;

		// コンテニューであった場合は終了を取ったときの位置から開始。
		if (GameSaveData.GetContinueFlg())
		{
			// Saved keys end in the player number, e.g. SAVE_RULER_POSITION2 for player 2, so each
			// player's piece restores its own local pose and velocities.
			transform.localPosition = PlayerPrefsCustom.GetVector3(("SAVE_RULER_POSITION" + mPlayerNo));
			transform.localEulerAngles = PlayerPrefsCustom.GetVector3(("SAVE_RULER_ROTATION" + mPlayerNo));
			rigidbody.velocity = PlayerPrefsCustom.GetVector3(("SAVE_RULER_VELOCITY" + mPlayerNo));
			rigidbody.angularVelocity = PlayerPrefsCustom.GetVector3(("SAVE_RULER_ANGULARVELOCITY" + mPlayerNo));
		}

		SingletonCustom<AudioManager>.Instance.SeStop(AudioManager.SE_INDEX.ERASER_ROT);

	}

	//-----
	//	消しゴムの手番を調べる
	//-----
	private void CheckTurn()
	{
		// 出現【初期化】
		SetState(this.StateApperInit, this.StateApper);
	}

	//-----
	//	出現【初期化】
	//-----
	private void StateApperInit()
	{
		// Plain assignment drops any earlier constraints before these are added. While appearing,
		// the piece can only move vertically and cannot turn about Y.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		rigidbody.constraints |= RigidbodyConstraints.FreezeRotationY;

		// 消しゴム出現音
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_APPER);

		// 手番エフェクトの色を変える
		mTurnEffect.startColor = mPlayerColor[mPlayerNo];
		mDeathEffect.startColor = mPlayerColor[mPlayerNo];
		foreach (Transform child in mDeathEffect.transform)
		{
			child.gameObject.GetComponent<ParticleSystem>().startColor = mPlayerColor[mPlayerNo];
		}
	}

	//-----
	//	出現
	//-----
	private void StateApper()
	{
		// コンテニューでない場合
		if (!GameSaveData.GetContinueFlg())
		{
			// A fresh game leaves the appear state after APPER_TIME. The player whose turn it is
			// goes to standby and everyone else goes to stop-check, then ResetRuler places the
			// piece and starts the appear effect.
			if (mStateTime > APPER_TIME)
			{
				if (SingletonCustom<PlayerManager>.Instance.GetNowTurn() == mPlayerNo)
				{
					// 待機状態に移行
					SetState(this.StateStandbyInit, this.StateStandby);
				}
				else{
					// 停止チェック状態に移行
					SetState(this.StateStopCheck, true);
				}

				ResetRuler();
			}
		}
		//　コンテニューの場合
		else
		{
			// A continued game jumps straight to the saved state by name. A name matching no case
			// leaves the piece in appear, so the lookup repeats next frame.
			string saveState = PlayerPrefs.GetString("SAVE_RULER_STATE" + mPlayerNo);

			// nullの場合は何もない
			if( saveState == null ){
				return;
			}

			switch (saveState)
			{
			case "StateStandby":
				SetState(this.StateStandbyInit, this.StateStandby);
				break;
			case "StateStopCheck":
				SetState(this.StateStopCheck, true);
				break;
			case "StateStop":
				SetState(this.StateStopInit, this.StateStop);
				break;
			case "StateDeath":
				SetState(this.StateDeathInit, this.StateDeath);
				break;
			case "StateChangeTurn":
				SetState(this.StateChangeTurnInit, this.StateChangeTurn);
				break;
			case "StateDrop":
				SetState(this.StateDropInit, this.StateDrop);
				break;
			}
		}
	}

	public bool IsApper()
	{
		return IsState(this.StateApper);
	}
	//-----
	//  消しゴムの待機開始
	//-----
	public void STATE_STANDBY( float _waitTime = 0)
	{
		SetState(this.StateStandbyInit, this.StateStandby);
		mIntervalTime = _waitTime;
		mDeathFlg = false;
	}

	//-----
	//	待機【初期化】
	//-----
	private void StateStandbyInit()
	{
		SingletonCustom<MainScreenManager>.Instance.ShowTurnIcon(mPlayerNo);

		// The turn effect is stopped here so StateStandby can restart it from the start on the
		// following frames.
		if( mTurnEffect.isPlaying )
		{
			mTurnEffect.Stop();
		}
		// Inside a ReturnCheck area the multi-tap effect is shown instead of recolouring the turn
		// effect.
		if (col_return_info)
		{
			SingletonCustom<PlayerManager>.Instance.mMultiTapEffect.gameObject.SetActive(true);
		}
		else
		if (PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1)
		{
			mTurnEffect.startColor = mPlayerColor[0];
		}
		else
		{
			// 手番の色を企業カラーに変更
			mTurnEffect.startColor = mPlayerColor[0];
		}

	}

	//-----
	//	待機
	//-----
	private void StateStandby()
	{
		// 待機状態のエフェクター演出
		if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
		{
			// In a ReturnCheck area the turn effect is hidden and PlayerManager shows the
			// multi-tap effect with argument 0.
			if( col_return_info )
			{
				mTurnEffect.Stop();
				mTurnEffect.gameObject.SetActive(false);
				SingletonCustom<PlayerManager>.Instance.MultiTapEffectDisplay(0);
			}
			else{
				mTurnEffect.startColor = mPlayerColor[0];
				SingletonCustom<PlayerManager>.Instance.StopMultiTapEffect();		// チェンジで消しゴム追加バグ対応のため記述

				// Restarting takes two frames. An inactive effect is activated, stopped and
				// cleared here; on the next frame it is active but not playing, so the branch
				// below clears it and plays it from the start.
				if( !mTurnEffect.gameObject.activeSelf )
				{
					mTurnEffect.gameObject.SetActive(true);
					mTurnEffect.Stop();
					mTurnEffect.Clear();
				}
				else if( !mTurnEffect.isPlaying )
				{
					mTurnEffect.Stop();
					mTurnEffect.Clear();
					mTurnEffect.Play();
				}
			}
		}
		else if( mPlayerNo == SingletonCustom<PlayerManager>.Instance.GetNowTurn())
		{
			if( col_return_info )
			{
				mTurnEffect.Stop();
				mTurnEffect.gameObject.SetActive(false);
				SingletonCustom<PlayerManager>.Instance.MultiTapEffectDisplay(0);
			}
			else{
				mTurnEffect.startColor = mPlayerColor[0];
				SingletonCustom<PlayerManager>.Instance.StopMultiTapEffect();		// チェンジで消しゴム追加バグ対応のため記述

				if( !mTurnEffect.gameObject.activeSelf )
				{
					mTurnEffect.gameObject.SetActive(true);
					mTurnEffect.Stop();
					mTurnEffect.Clear();
				}
				else if( !mTurnEffect.isPlaying )
				{
					mTurnEffect.Stop();
					mTurnEffect.Clear();
					mTurnEffect.Play();
				}
			}
		}
	}

	public bool IsStandby()
	{
		return IsState(this.StateStandby);
	}

	//--------------------------------
	// 消しゴムの機動を止める準備開始
	//--------------------------------
	public void STATE_STOP_CHECK()
	{
		SetState(this.StateStopCheck, true);
	}

	//--------------------------------
	// 消しゴムの機動を止める準備開始
	//--------------------------------
	private void StateStopCheck()
	{
		// Once speed drops to STOP_SPEED or less, the leftover velocity is zeroed, the trail
		// stops, and the piece goes to stop unless it is already in drop.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) <= STOP_SPEED )
		{
			rigidbody.velocity = CalcManager.mVector3Zero;
			mAfterEffect.Stop();

			// 消しゴムが止まった時
			if (!IsDrop())
			{
				SetState(this.StateStopInit, this.StateStop);
			}
		}
		else
		{
			if( !mAfterEffect.isPlaying )
			{
				mAfterEffect.Play();
				mAfterEffect.loop = true;
			}

			// Trail emission follows speed, e.g. a speed of 3 gives an emission rate of 6.
			mAfterEffect.emissionRate = CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) * 2.0f;
		}

		// 手番エフェクトの削除
		if ( PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
		{
			if( mTurnEffect.gameObject.activeSelf )
			{
				mTurnEffect.Stop();

				mTurnEffect.gameObject.SetActive(false);
			}
		}
		else if( PlayerPrefs.GetInt("SINGLE_MODE_FLG") != 1 && mPlayerNo == SingletonCustom<PlayerManager>.Instance.GetNowTurn() )
		{
			if( mTurnEffect.gameObject.activeSelf )
			{
				mTurnEffect.Stop();

				mTurnEffect.gameObject.SetActive(false);
			}
		}

		// Checked after the speed test, so SetState may be called twice in one frame. For the turn
		// player, once PlayerManager reports no eraser move flag, the piece returns to standby;
		// other players have their flag cleared every frame.
		if( SingletonCustom<PlayerManager>.Instance.GetNowTurn() == mPlayerNo )
		{
			if( !SingletonCustom<PlayerManager>.Instance.GetEraserMoveFlg(mPlayerNo) )
			{
				SetState(this.StateStandbyInit, this.StateStandby);
			}
		}
		else
		{
			SingletonCustom<PlayerManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
		}
	}

	//-----
	//	消しゴムの待機準備終了
	//-----
	private void StateStopInit()
	{
		// Clearing the move flag on entering stop tells PlayerManager this piece is no longer
		// moving.
		SingletonCustom<PlayerManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
	}

	private void StateStop()
	{
		// Any push back above STOP_SPEED sends the piece back to stop-check.
		if( CalcManager.Length( CalcManager.mVector3Zero, gameObject.rigidbody.velocity ) > STOP_SPEED )
		{
			SetState(this.StateStopCheck, true);
		}
	}

	private void StateDeathInit()
	{
		// Only this state sets mDeathFlg. IsDeath reports it, and STATE_APPER and STATE_STANDBY
		// clear it.
		mDeathFlg = true;
	}

	private void StateDeath()
	{
	}

	public bool IsDeath()
	{
		return mDeathFlg;
	}

	//-----
	//	手番切り替え【初期化】
	//-----
	private void StateChangeTurnInit()
	{
	}
	
	//-----
	//	手番切り替え
	//-----
	private void StateChangeTurn()
	{
	}

	//-----
	//	落下【初期化】
	//-----
	private void StateDropInit()
	{
		// Entering drop also clears this player's move flag in PlayerManager.
		SingletonCustom<PlayerManager>.Instance.SetEraserMoveFlg( mPlayerNo, false );
	}

	//-----
	//	落下
	//-----
	private void StateDrop()
	{
	}

	//-----
	//	初期位置の変更チェック、消しゴム初期リセットを行う
	//-----
	private void ResetRuler()
	{
		// Later respawns return to the pose captured in Init. With two players in single mode, the
		// local x is randomised between -1 and 1, except for player 1, who is put back on the
		// default position.
		if ( mEraserResetFlg )
		{
			transform.position = mDefPos;

			if( SingletonCustom<PlayerManager>.Instance.GetPlayerNum() == 2
				&& PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
			{
				transform.localPosition = new Vector3( UnityEngine.Random.Range( -1.0f, 1.0f ), transform.localPosition.y, transform.localPosition.z);

				if( mPlayerNo == 1 && PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 )
				{
					transform.position = mDefPos;
				}
			}

			transform.rotation = mDefRot;
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		
			//消しゴムを出す演出
			StartCoroutine(PlayApperEffect(0.35f));
		}
		//ゲームを再開するときに演出が再生される
		else{
			// On the first call after Init the pose is left as is and only the appear effect
			// plays, after a short delay.
			mEraserResetFlg = true;
			StartCoroutine(PlayApperEffect(0.02f));
		}
	}
	//消しゴムが出てくるときのエフェクト
	public IEnumerator PlayApperEffect( float _waitTime = 0.0f )
	{
		// The effect is positioned only after the wait, so it appears wherever the centre child is
		// at that moment.
		yield return new WaitForSeconds(_waitTime);
		//消しゴムの真ん中にエフェクトを移動する
		mApperEffect.transform.position = parts_center_obj.transform.position;
		mApperEffect.Play();
	}

	//-----
	//	衝突処理
	//-----
	private void OnCollisionEnter( Collision col )
	{
		//-----
		//	床はここで処理を終了
		//-----
		if( col.gameObject.tag == "Field" )
		{
			return;
		}

		//-----
		//	消しゴミがゴールに引っかかっている場合
		//-----
		if (col.gameObject.tag == "StageGoal")
		{
			isGoal = true;
		}

		//-----
		//	失敗判定処理
		//-----
		if ( col.gameObject.tag == "GoalCheck" )
		{
			// Touching a GoalCheck collider counts as a fall only while the piece is in
			// stop-check, stop or standby; in other states, such as appear or drop, it is ignored.
			if ( IsStopCheck() ||
				  IsStop() ||
				  IsStandby() )
			{
				mAfterEffect.Stop();

				SetState( this.StateDropInit, this.StateDrop );

				mDeathEffect.transform.position = parts_center_obj.transform.position;
				// The death effect is tilted -90 degrees about X, then played at the piece's
				// centre.
				mDeathEffect.transform.rotation = Quaternion.Euler(new Vector3(-90.0f, 0.0f, 0.0f));
				mDeathEffect.Play();

				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);
			}
		}

		//-----
		//	衝突エフェクト
		//	エフェクトはリセット作品のままなので、再利用する
		//-----
		if (!mCrashWaveEffect.isPlaying)
		{
			mCrashWaveEffect.transform.position = col.contacts[0].point;
			mCrashWaveEffect.Play();
		}

		//-----
		//	衝突物の情報を格納
		//-----
		if( col.gameObject.tag == "TargetPack" || col.gameObject.tag == "Parts" )
		{
			col_info = col;
		}
	}

	private void OnCollisionStay( Collision col )
	{
		//床であった場合
		if( col.gameObject.tag == "Field" )
		{
			return;
		}

		//-----
		//	player情報なら格納
		//-----
		if( col.gameObject.tag == "Parts" || col.gameObject.tag == "TargetPack" )
		{
			col_info = col;
		}
		else{
			col = null;
		}
	}

	//-----
	//	player情報なら削除
	//-----
	private void OnCollisionExit( Collision col )
	{
		if( col.gameObject.tag == "Parts" || col.gameObject.tag == "TargetPack" )
		{
			col_info = null;
		}
	}

	private void OnTriggerStay( Collider col )
	{
		//-----
		//	Return情報格納
		//-----
		if( col.tag == "ReturnCheck" )
		{
			col_return_info = col;
		}
		else{
			col_return_info = null;
		}
	}

	private void OnTriggerEnter( Collider col )
	{
		//-----
		//	Return情報格納
		//-----
		if( col.tag == "ReturnCheck" )
		{
			col_return_info = col;
		}

		//-----
		//	消しゴムがゴールに入ったら
		//-----
		if ( col.gameObject.tag == "StageGoal")
		{
			isGoal = true;

			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}

	}

	private void OnTriggerExit( Collider col )
	{
		//-----
		//	Return情報格納
		//-----
		if( col.tag == "ReturnCheck" )
		{
			col_return_info = null;
		}
	}

	//-----
	//	時の落下死判定
	//-----
	public void Death()
	{
		//-----
		//	死んでる場合のアニメーション
		//-----
		mDeathEffect.transform.position = transform.position;
		Debug.Log("死ぬエフェクト2");
		mDeathEffect.Play();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ERASER_DEATH);

		mAfterEffect.Stop();

		mIntervalTime = DROP_INTERVAL;
	}

	//-----
	//	現在の状態を取得する
	//-----
	public StateMethod GetStateMethod()
	{
		return GetState();
	}

	//-----
	//	プレイヤー番号を設定する
	//-----
	public void SetPlayerNo(int _no)
	{
		mPlayerNo = _no;
	}

	//-----
	//	エフェクトを消す
	//-----
	public void DestroyEffect()
	{
		// These effects were reparented in Init, so destroying this object alone would leave them
		// behind.
		DestroyObject(mCrashWaveEffect.gameObject);
		DestroyObject(mDeathEffect.gameObject);
		DestroyObject(mApperEffect.gameObject);
	}
	
	//-----
	//	停止チェック中かどうか
	//-----
	public bool IsStopCheck()
	{
		return IsState(this.StateStopCheck);
	}

	//-----
	//	停止中かどうか
	//-----
	public bool IsStop()
	{
		return IsState(this.StateStop);
	}
	
	//-----
	//	落下中かどうか
	//-----
	public bool IsDrop()
	{
		return IsState(this.StateDrop);
	}

	//-----
	//	落下開始
	//-----
	public void STATE_DROP()
	{
		// Sets the two-second drop interval and enters drop, whose init clears the move flag in
		// PlayerManager.
		mIntervalTime = DROP_INTERVAL;

		SetState(this.StateDropInit, this.StateDrop);
	}

	//-----
	//	手番切り替え開始
	//-----
	public void STATE_CHANGE_TURN()
	{
		SetState(this.StateChangeTurnInit, this.StateChangeTurn);
	}

	//-----
	//	消しゴムゴールの判定メソッド
	//-----
	public bool isStageGoal()
	{
		// isGoal is set by goal collisions and triggers and is reset only by Init.
		return isGoal;
	}

}
