/*
 * Polls the mouse (slot 0) and a second touch (slot 1) once per frame, and keeps for each slot
 * edge flags for press, hold and release plus positions converted to main-camera world space with
 * z set to 0. Update derives the flags by comparing this frame's held state with last frame's
 * (TouchFlg), so every getter reports the state of the most recent Update. Callers read positions,
 * the drag distance and direction from the press point, the per-frame mouse delta, or hit tests
 * against an area or an object's bounds.
 */
using UnityEngine;

//==============================
// タッチ管理クラス（マウスのボタン0を一本目、タッチの二本目を二本目として扱う）
//==============================
public class TouchManager : SingletonCustom<TouchManager>
{
	public enum TOUCH_TYPE {
		DOWN,	// 押した瞬間（位置：押した位置）
		MOVE,	// 押している間（位置：押している最新の位置）
		UP,		// 離した瞬間（位置：離した位置）
		MAX,	// （位置：現在の位置）
	}

	private const int TOUCH_NUM = 2;

	public Vector3 mCalcVector3;		// 計算用

	/// <summary>
	/// Position rows are DOWN, MOVE, UP and MAX, where row MAX holds the latest known position that
	/// the drag and hit-test methods read; the flag array has only the DOWN, MOVE and UP rows.
	/// </summary>
	private Vector3[,]	mTouchPos = new Vector3[(int)TOUCH_TYPE.MAX + 1, TOUCH_NUM];
	private bool[,]		mTouchFlg = new bool[(int)TOUCH_TYPE.MAX, TOUCH_NUM];
	private Vector3		mMouseDeltaPos;

	//---------------------------------
	// 更新
	//---------------------------------
	void Update() {
		for( int i = 0; i < TOUCH_NUM; i++ ){
			// 一本目はマウスのボタン0、二本目はタッチの二本目
			bool held = i == 0 ? Input.GetMouseButton( 0 ) : Input.touchCount > 1;
			// Last frame's held state, read from the DOWN or MOVE flag still left by the previous
			// Update.
			bool prevHeld = TouchFlg( i );
			// 離した二本目の指はもう読めないので、最後の位置のまま
			Vector3 pos = i == 0 ? ScreenToWorld( Input.mousePosition ) : held ? ScreenToWorld( Input.GetTouch( i ).position ) : mTouchPos[(int)TOUCH_TYPE.MAX, i];

			if( i == 0 ){
				// The delta is nonzero only while held across two frames, e.g. from (1,2) last
				// frame to (3,2) now it is (2,0); on the press frame it is zero.
				mMouseDeltaPos = ( held && prevHeld ) ? pos - mTouchPos[(int)TOUCH_TYPE.MAX, 0] : Vector3.zero;
			}
			mTouchFlg[(int)TOUCH_TYPE.DOWN, i]	= held && !prevHeld;
			mTouchFlg[(int)TOUCH_TYPE.MOVE, i]	= held && prevHeld;
			mTouchFlg[(int)TOUCH_TYPE.UP, i]	= !held && prevHeld;

			if( mTouchFlg[(int)TOUCH_TYPE.DOWN, i] ){
				mTouchPos[(int)TOUCH_TYPE.DOWN, i] = pos;
			}
			if( held ){
				mTouchPos[(int)TOUCH_TYPE.MOVE, i] = pos;
			}
			if( mTouchFlg[(int)TOUCH_TYPE.UP, i] ){
				mTouchPos[(int)TOUCH_TYPE.UP, i] = pos;
			}
			// MAX is also written on the release frame, so it keeps the release point and then
			// stays unchanged until the next press.
			if( held || prevHeld ){
				mTouchPos[(int)TOUCH_TYPE.MAX, i] = pos;
			}
		}
	}

	// スクリーン座標をメインカメラのワールド座標へ
	private Vector3 ScreenToWorld( Vector3 _pos ) {
		GlobalCameraManager cameraManager = SingletonCustom<GlobalCameraManager>.Instance;
		// Without a camera manager or main camera the screen coordinates pass through unchanged;
		// only z is set to 0.
		if( cameraManager != null && cameraManager.GetMainCamera() != null ){
			_pos = cameraManager.GetMainCamera().camera.ScreenToWorldPoint( _pos );
		}
		_pos.z = 0;
		return _pos;
	}

	//---------------------------------
	// 取得
	//---------------------------------
	public Vector3 GetTouchPos( TOUCH_TYPE _type, int _no ) {
		return mTouchPos[(int)_type, _no];
	}

	public int GetTouchCount() {
		int count = 0;
		for( int i = 0; i < TOUCH_NUM; i++ ){
			if( TouchFlg( i ) ){
				count++;
			}
		}
		return count;
	}

	public bool CheckTouchFlg( TOUCH_TYPE _type, int _no = 0 ) {
		return mTouchFlg[(int)_type, _no];
	}

	public bool CheckTouchDown( int _no ) {
		return CheckTouchFlg( TOUCH_TYPE.DOWN, _no );
	}

	public bool CheckTouchUp( int _no = 0 ) {
		return CheckTouchFlg( TOUCH_TYPE.UP, _no );
	}

	// 押しているか
	public bool TouchFlg( int _no = 0 ) {
		return CheckTouchFlg( TOUCH_TYPE.DOWN, _no ) || CheckTouchFlg( TOUCH_TYPE.MOVE, _no );
	}

	// 押した位置から現在の位置までの長さ
	public float MoveLength( int _no ) {
		return Length( mTouchPos[(int)TOUCH_TYPE.DOWN, _no], mTouchPos[(int)TOUCH_TYPE.MAX, _no] );
	}

	// 押した位置から現在の位置への向き
	public Vector3 MoveDir( int _no = 0 ) {
		return DirVec3( mTouchPos[(int)TOUCH_TYPE.DOWN, _no], mTouchPos[(int)TOUCH_TYPE.MAX, _no] );
	}

	// 押した位置から現在の位置までの縦横それぞれの長さ
	public Vector2 MoveVec2Length( int _no = 0 ) {
		Vector3 move = mTouchPos[(int)TOUCH_TYPE.MAX, _no] - mTouchPos[(int)TOUCH_TYPE.DOWN, _no];
		return new Vector2( Mathf.Abs( move.x ), Mathf.Abs( move.y ) );
	}

	// このフレームの移動量
	public Vector3 GetMouseDeltaPos() {
		return mMouseDeltaPos;
	}

	//---------------------------------
	// 計算
	//---------------------------------
	public float Length( Vector3 _a, Vector3 _b ) {
		return ( _a - _b ).magnitude;
	}

	public float Length( Vector3 _vec ) {
		return _vec.magnitude;
	}

	// _aから_bへの向き
	public Vector3 DirVec3( Vector3 _a, Vector3 _b ) {
		return ( _b - _a ).normalized;
	}

	//---------------------------------
	// 判定
	//---------------------------------
	// 現在の位置が範囲（中心と大きさ）内か
	public bool CheckTouchInArea( Vector3 _center, Vector3 _size ) {
		// Uses slot 0's last known position whether or not it is held now; a point exactly on the
		// edge counts as inside.
		Vector3 pos = mTouchPos[(int)TOUCH_TYPE.MAX, 0];
		return Mathf.Abs( pos.x - _center.x ) <= _size.x * 0.5f && Mathf.Abs( pos.y - _center.y ) <= _size.y * 0.5f;
	}

	// 押している位置がオブジェクト（コライダーかレンダラーの範囲）に当たっているか
	public bool CheckHitObject( GameObject _obj, int _no = 0 ) {
		if( _obj == null || !_obj.activeInHierarchy || !TouchFlg( _no ) ){
			return false;
		}
		Bounds bounds;
		if( _obj.collider != null ){
			bounds = _obj.collider.bounds;
		}else if( _obj.renderer != null ){
			bounds = _obj.renderer.bounds;
		}else{
			return false;
		}
		Vector3 pos = mTouchPos[(int)TOUCH_TYPE.MAX, _no];
		return pos.x >= bounds.min.x && pos.x <= bounds.max.x && pos.y >= bounds.min.y && pos.y <= bounds.max.y;
	}
}
