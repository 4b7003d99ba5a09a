/*
 * Drag-to-scroll controller for a Unity object: the pointer delta from the TouchManager singleton
 * moves the target along its configured axes. Its inertia decays by 10% per call, and it is held
 * between its Start-time position and an end anchor, with an optional overrun margin. Control runs
 * through two state methods registered with SetState. StateScrollCheck handles touch, inertia and
 * clamping, and once the finger is up and the motion has slowed it picks a target and switches to
 * StateAutoScroll, which eases the object there and switches back. The target is either the
 * clamped position (spring back) or, with AUTO_SCROLL_FLG, an anchor chosen by CheckClosestObj;
 * Start must run first, and all methods share TouchManager's mCalcVector3 as a scratch vector.
 */
using UnityEngine;

public class ScrollManager : StateBaseClass
{
    // スクロールを行うタイプ
    public enum SCROLL_TYPE
    {
        /// <summary>
        /// Values are distinct bits (NONE is 0), so they serve both as the single setting of one
        /// axis field and as flags OR-ed into mOverFlg; for example DOWN|LEFT gives 4|8 = 12.
        /// </summary>
        NONE  = 0<<1,	// スクロールできない
        UP    = 1<<1,	// 上へスクロールできる
        DOWN  = 1<<2,	// 下へスクロールできる
        LEFT  = 1<<3,	// 左へスクロールできる
        RIGHT = 1<<4,	// 右へスクロールできる
        NEAR  = 1<<5,	// 手前へスクロールできる
        FAR   = 1<<6,	// 奥へスクロールできる
    };
    /// <summary>
    /// Each of these three fields is compared with == against one value, so it must hold a single
    /// member: NONE, UP or DOWN here, NONE, LEFT or RIGHT for the horizontal field, NONE, FAR or
    /// NEAR for depth. A combined value matches no branch in the drag, clamp and limit checks.
    /// </summary>
    public SCROLL_TYPE mScrollTypeVertical = SCROLL_TYPE.NONE;		// 対象の移動する操作の種類
    public SCROLL_TYPE mScrollTypeHorizon  = SCROLL_TYPE.NONE;		// 対象の移動する操作の種類
    public SCROLL_TYPE mScrollTypeDepth    = SCROLL_TYPE.NONE;		// 対象の移動する操作の種類

    /// <summary>
    /// Defaults to this GameObject in Start when left empty; moving and clamping act on its
    /// localPosition, while the touch area is placed relative to this component's own transform.
    /// </summary>
    public GameObject mScrollObj;			// 対象のオブジェクト
    Vector3 mScrollObjPosBuf;			// スクロール開始時の対象のローカル座標
    /// <summary>
    /// Its localPosition is the far limit and mStartPos the near one on each configured axis, so it
    /// must be set whenever any axis type is not NONE; the checks read it live, so moving the
    /// anchor moves the limit.
    /// </summary>
    public GameObject mEndAnchor;		// 限界値のオブジェクト
    Vector3 mStartPos;					// 移動開始時のローカル座標
    Vector3 mEndPos;					// 移動は確時のローカル座標
    /// <summary>
    /// Compared with the magnitude of mAccele after release: at or below 30 the AUTO_SCROLL_FLG
    /// path picks an anchor, and at or below a tenth of it (3) the other path springs back inside
    /// the limits.
    /// </summary>
    float AUTO_SCROLL_CHECK_SPEED = 30;	// スクロールを止めるス程度の速度 (オートスクロールを実行する速さ)
    /// <summary>
    /// StateAutoScroll snaps to its target and ends once the remaining distance is at most this
    /// value.
    /// </summary>
    float STOP_SCROLL_CHECK_LENGTH = 1;	// スクロールを止めるス程度の小ささ (オートスクロールを止める近さ)

    /// <summary>
    /// Both components must be reached by TouchManager.MoveVec2Length in the same call before a
    /// touch becomes a scroll; with the default (1, 1) a drag measuring (5, 0.5) does not start
    /// scrolling.
    /// </summary>
    public Vector2 EFFECTIVE_NEED_LENGTH = Vector2.one;	// スクロールが発生するまでに必要な移動量
    Vector3[] CalcPos = new Vector3[2];			// オブジェクトのサイズ取得用
    public bool AUTO_SCROLL_FLG = false;		// オートスクロールを行うかどうか
    public float AUTO_SCROLL_SPEED = 10;		// オートスクロールの速度
    /// <summary>
    /// Used by CheckClosestObj: a drag at least this long along a configured horizontal (x) or
    /// vertical (y) axis makes the anchor choice follow the swipe direction instead of plain
    /// nearness.
    /// </summary>
    public float AUTO_SCROLL_NEED_LENGTH = 10;	// オートスクロール発生にかかった移動量
    bool mAutoScrollFlg = false;				// オートスクロールするかどうか
    /// <summary>
    /// Offsets added to mDefPos, not absolute positions; Start reads its Length, so it must be
    /// assigned before Start, and CheckClosestObj needs at least one entry to return.
    /// </summary>
    public Vector3[] mAutoScrollAnchor;			// オートスクロールの停止位置
    /// <summary>
    /// Working copy rebuilt by each CheckClosestObj call; it is sorted in place, so its indices
    /// stop matching mAutoScrollAnchor.
    /// </summary>
    Vector3[] mAutoScrollAnchorBuf;				// オートスクロールの停止位置のバッファ
    Vector3 mAutoScrollPos = Vector3.zero;		// オートスクロールの時に動かす位置

    /// <summary>
    /// Extra distance per axis the object may travel past either limit while dragging; the release
    /// path without AUTO_SCROLL_FLG then eases it back to the exact limit.
    /// </summary>
    public Vector3 SCROLL_OVER_LENGTH = Vector3.zero;	// スクロールのオーバー移動量 0で移動不可
    Vector3 mScrollOverLength = Vector3.zero;	// スクロールのオーバー移動量  


    bool mTouchFlg = false;						// タッチ中かどうか
    /// <summary>
    /// Per-call displacement passed to Transform.Translate; while touching, each configured
    /// component is replaced by the latest pointer delta, afterwards it only decays.
    /// </summary>
    Vector3 mAccele = Vector3.zero;				// 移動量
    /// <summary>
    /// Static, so SetAllDisableFlg affects every instance at once; like mDisableFlg it only blocks
    /// StateScrollCheck, so an auto-scroll already running still finishes.
    /// </summary>
    static bool mAllDisableFlg = false;			// 全てこのクラスを持つオブジェクトの操作を無効にする
    bool mDisableFlg = false;					// 個人のオブジェクトの操作を無効にする
    /// <summary>
    /// Set once the drag passes EFFECTIVE_NEED_LENGTH and cleared only when StateAutoScroll reaches
    /// its target, so it spans one whole drag-and-settle cycle.
    /// </summary>
    bool mScrollFlg = false;					// スクロール中かどうか
    /// <summary>
    /// Offset in x and y from this component's transform.position, not from mScrollObj; the area
    /// has no depth.
    /// </summary>
    public Vector2 mEffectAreaCenter = Vector2.zero;// 有効範囲の中心
    Vector3 mEffectAreaCenterBuf = Vector3.zero;// 有効範囲の中心
    public Vector2 mEffectAreaSize = Vector3.zero;	// 有効範囲の大きさ
    Vector3 mEffectAreaSizeBuf = Vector3.zero;		// 有効範囲の大きさ
    /// <summary>
    /// Bits of SCROLL_TYPE set by the last IsOutScrollArea call.
    /// </summary>
    int mOverFlg = 0;							// オーバーフラグ
    /// <summary>
    /// Index into mAutoScrollAnchor of the last anchor chosen by CheckClosestObj or
    /// ForcingMove(int).
    /// </summary>
    int mNowAnchorNo = 0;						// 一番近いオブジェクトの配列番号
    
	Color mGizmosColor = new Color( 0.45f, 0.75f, 0.45f, 0.25f );//走査範囲の平面
	Color mGizmosWireColor = new Color( 0.55f, 0.95f, 0.55f, 1 );//走査範囲の外周
	/// <summary>
	/// Draws the touch area in the Scene view through OnDrawGizmos.
	/// </summary>
	[SerializeField]bool SHOW_TOUCH_AREA = false;
	/// <summary>
	/// World position of mScrollObj that GetScrollLength measures from.
	/// </summary>
	Vector3 mTouchDownObjPos;



    // Use this for initialization
    public void Start()
    {
        // オブジェクトの移動にアタッチ
        if (mScrollObj == null)
        {
            mScrollObj = gameObject;
        }

        // 現在の位置を記録
        mStartPos   = mScrollObj.transform.localPosition;
        if ( mEndAnchor != null )
        {
            mEndPos = mEndAnchor.transform.localPosition;
        }

        mTouchFlg = false;
        mAutoScrollFlg = false;
        mDisableFlg    = false;
        mScrollFlg = false;

        // StateScrollCheck is the resting state; StateAutoScroll returns to it on arrival.
        SetState(StateScrollCheck);

        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];

        mOverFlg = 0;

        mNowAnchorNo = 0;

        // Same value as mStartPos; anchors from SetAutoScrollAnchor and ForcingMove(int) are
        // offsets from this point, so moving the object before Start shifts both limits and
        // anchors.
        mDefPos = mScrollObj.transform.localPosition;

    }

    // スクロールができるかを判定
    public void StateScrollCheck()
    {
        // 無効にされていたら弾く
        if (mAllDisableFlg || mDisableFlg)
        {
            // Returning here also skips the decay, Translate and clamping below, so a disabled
            // object stops where it is.
            return;
        }

        // クリックし始めた時のオブジェクト位置 (移動距離計算用)
        if (!SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.DOWN))
        {
            // Refreshed on each call where TouchManager reports no DOWN flag, so during a call
            // with that flag it keeps the position from before.
            mTouchDownObjPos = mScrollObj.transform.position;
        }

        // クリック開始
        if ( !SingletonCustom<TouchManager>.Instance.CheckTouchFlg(TouchManager.TOUCH_TYPE.MOVE) )
        {
            // Without a MOVE flag the touch ends, which leads to the release handling further
            // down.
            mTouchFlg = false;
        }
        else
        {
            // The area is tested only when a touch begins, so a finger that starts inside and then
            // leaves the area keeps scrolling.
            if (!mTouchFlg)
            {
                // スクロール開始領域に入っているか
                mEffectAreaCenterBuf.x = transform.position.x + mEffectAreaCenter.x;
                mEffectAreaCenterBuf.y = transform.position.y + mEffectAreaCenter.y;
                mEffectAreaCenterBuf.z = transform.position.z;
                
                mEffectAreaSizeBuf.x   = mEffectAreaSize.x;
                mEffectAreaSizeBuf.y   = mEffectAreaSize.y;
                mEffectAreaSizeBuf.z   = 0;
                
                if (SingletonCustom<TouchManager>.Instance.CheckTouchInArea(
                    mEffectAreaCenterBuf,
                    mEffectAreaSizeBuf))
                {
                    // 対象を操作開始
                    mTouchFlg = true;
                }
            }
            if ( mTouchFlg && !mScrollFlg )
            {
                // 有効長さ以下なら操作と判断しない
                if ( SingletonCustom<TouchManager>.Instance.MoveVec2Length().x >= EFFECTIVE_NEED_LENGTH.x)
                {
                    if (SingletonCustom<TouchManager>.Instance.MoveVec2Length().y >= EFFECTIVE_NEED_LENGTH.y)
                    {
                        mScrollFlg = true;
                        // Drag start position, later compared in CheckClosestObj with where the
                        // object ends up.
                        mScrollObjPosBuf = mScrollObj.transform.localPosition;
                    }
                }
            }
        }

        // クリック終了かつオートスクロールを行う指定になっていたら
        if (SingletonCustom<TouchManager>.Instance.CheckTouchUp())
        {
            if ( AUTO_SCROLL_FLG )
            {
                mAutoScrollFlg = true;
                // Dropping the velocity here cancels inertia, so with AUTO_SCROLL_FLG the object
                // does not coast after release before an anchor is chosen.
                mAccele *= 0;
            }
        }

        #region クリックによる操作加速度の計算

        // クリック中なら
        if (mTouchFlg)
        {
            #region ドラッグ移動量の計算
            // 上下方向の計算
            if (mScrollTypeVertical == SCROLL_TYPE.UP)
            {
                // Each component is overwritten, not added to, with this call's pointer delta; the
                // sign picks the direction, and depth is driven by vertical pointer motion.
                mAccele.y = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            else if (mScrollTypeVertical == SCROLL_TYPE.DOWN)
            {
                mAccele.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }

            // 左右方向の計算
            if (mScrollTypeHorizon == SCROLL_TYPE.LEFT)
            {
                mAccele.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            }
            else if (mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
            {
                mAccele.x = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().x;
            }

            // 前後方向の計算
            if (mScrollTypeDepth == SCROLL_TYPE.FAR)
            {
                mAccele.z = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            else if (mScrollTypeDepth == SCROLL_TYPE.NEAR)
            {
                mAccele.z = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos().y;
            }
            #endregion
        }
        #endregion

        // 加速度による移動量
        mAccele *= 0.9f;
        // The 0.9 decay applies before the move, so a drag moves the object by 90% of the pointer
        // delta, and a released speed of 10 falls to 10 × 0.9^12 ≈ 2.8 after 12 calls, under the
        // spring-back threshold of 3. Translate without a Space argument moves along the object's
        // own local axes.
        mScrollObj.transform.Translate(mAccele);
        // Clamped with the overrun margin, so a drag can reach up to SCROLL_OVER_LENGTH past
        // either limit.
        mScrollObj.transform.localPosition = CheckScrollArea(true);
        

        // 有効範囲外に出ているなら動きを止める
        if (IsOutScrollArea())
        {
            // Reaching or passing a limit cancels inertia; while still touching, the next delta
            // sets it again, so dragging within the margin keeps working.
            mAccele *= 0;
        }

        #region オートスクロール
        // ボタンを離したら
        if (!mTouchFlg && mScrollFlg)
        {
            // 慣性が続いているうちは計算をしないために速度を見る
            if (mAutoScrollFlg)
            {
                if (SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED)
                {
                    mAutoScrollPos = CheckClosestObj();
                    Debug.Log( "mAutoScrollPos = " + mAutoScrollPos );
                    SetState(StateAutoScroll);
                }
            }
            // 慣性を無視する場合は少しでも速度が発生していたらオートスクロールさせる
            else
            {
                // Without AUTO_SCROLL_FLG the object coasts until its speed is at most 3, then
                // eases to the nearest point inside the exact limits, which is its current
                // position if already inside.
                if (SingletonCustom<TouchManager>.Instance.Length(Vector3.zero, mAccele) <= AUTO_SCROLL_CHECK_SPEED * 0.1f)
                {
                    mAutoScrollPos = CheckScrollArea();
					SetState(StateAutoScroll);
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Eases toward mAutoScrollPos by closing AUTO_SCROLL_SPEED × DELTA_TIME of the remaining gap
    /// per call: with speed 10 and a step of 0.02, a 100-unit gap becomes 80, then 64. It does not
    /// check the disable flags or touch state before arrival.
    /// </summary>
    public void StateAutoScroll()
    {
        // 目的地点算出
		if (mScrollTypeVertical == SCROLL_TYPE.UP || mScrollTypeVertical == SCROLL_TYPE.DOWN)
		{
			// Each configured axis copies the other two axes from the current position, so with a
			// single configured axis only that axis moves.
			mAutoScrollPos.x = mScrollObj.transform.localPosition.x;
			mAutoScrollPos.z = mScrollObj.transform.localPosition.z;
		}

		if (mScrollTypeHorizon == SCROLL_TYPE.LEFT || mScrollTypeHorizon == SCROLL_TYPE.RIGHT)
		{
			mAutoScrollPos.y = mScrollObj.transform.localPosition.y;
			mAutoScrollPos.z = mScrollObj.transform.localPosition.z;
		}
	
		if (mScrollTypeDepth == SCROLL_TYPE.FAR || mScrollTypeDepth == SCROLL_TYPE.NEAR)
		{
			mAutoScrollPos.x = mScrollObj.transform.localPosition.x;
			mAutoScrollPos.y = mScrollObj.transform.localPosition.y;
		}

        // 選択されたオブジェクトに対して移動
        mScrollObj.transform.localPosition = mScrollObj.transform.localPosition + ((mAutoScrollPos - mScrollObj.transform.localPosition) * AUTO_SCROLL_SPEED * DELTA_TIME);

        // 差が小さくなったら止める
        if (SingletonCustom<TouchManager>.Instance.Length(mScrollObj.transform.localPosition, mAutoScrollPos) <= STOP_SCROLL_CHECK_LENGTH)
        {
            // Snapping, resetting the flags and zeroing inertia returns to StateScrollCheck with
            // no leftover motion.
            mScrollObj.transform.localPosition = mAutoScrollPos;
            mAutoScrollFlg = false;
            SetState(StateScrollCheck);
            mScrollFlg = false;
            mAccele *= 0;
        }
    }

    /// <summary>
    /// 有効範囲タテヨコ外に出ているかの判定
    /// </summary>
    /// <returns></returns>
    bool IsOutScrollArea()
    {
        // Uses inclusive comparisons, so resting exactly on a limit counts as out. Each branch
        // assumes the end anchor lies in the named direction from mStartPos (above for UP, left
        // for LEFT, farther for FAR) and decides which bit marks which end; for example, UP sets
        // DOWN at the end anchor and UP at the start.
        mOverFlg = 0;
        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mScrollObj.transform.localPosition;
    
		if (mScrollTypeVertical == SCROLL_TYPE.UP)	//下へ移動禁止
		{
			if (mScrollObj.transform.localPosition.y >= mEndAnchor.transform.localPosition.y)
			{
				mOverFlg |= (int)SCROLL_TYPE.DOWN;
			}
			else if (mScrollObj.transform.localPosition.y <= mStartPos.y)
			{
				mOverFlg |= (int)SCROLL_TYPE.UP;
			}
		}
		else if(mScrollTypeVertical == SCROLL_TYPE.DOWN) //上へ移動禁止
		{
			if (mScrollObj.transform.localPosition.y <= mEndAnchor.transform.localPosition.y)
			{
				mOverFlg |= (int)SCROLL_TYPE.UP;
			}
			else if (mScrollObj.transform.localPosition.y >= mStartPos.y)
			{
				mOverFlg |= (int)SCROLL_TYPE.DOWN;
			}
		}

		if (mScrollTypeHorizon == SCROLL_TYPE.LEFT)	//右へ移動禁止
		{
			if (mScrollObj.transform.localPosition.x <= mEndAnchor.transform.localPosition.x)
			{
				mOverFlg |= (int)SCROLL_TYPE.RIGHT;
			}
			else if (mScrollObj.transform.localPosition.x >= mStartPos.x)
			{
				mOverFlg |= (int)SCROLL_TYPE.LEFT;
			}
		}
		else if(mScrollTypeHorizon == SCROLL_TYPE.RIGHT) //左へ移動禁止
		{
			if (mScrollObj.transform.localPosition.x >= mEndAnchor.transform.localPosition.x)
			{
				mOverFlg |= (int)SCROLL_TYPE.LEFT;
			}
			else if (mScrollObj.transform.localPosition.x <= mStartPos.x)
			{
				mOverFlg |= (int)SCROLL_TYPE.RIGHT;
			}
		}
	
		if (mScrollTypeDepth == SCROLL_TYPE.FAR)	//後へ移動禁止
		{
			if (mScrollObj.transform.localPosition.z >= mEndAnchor.transform.localPosition.z)
			{
				mOverFlg |= (int)SCROLL_TYPE.FAR;
			}
			else if (mScrollObj.transform.localPosition.z <= mStartPos.z)
			{
				mOverFlg |= (int)SCROLL_TYPE.NEAR;
			}
		}
		else if(mScrollTypeDepth == SCROLL_TYPE.NEAR) //前へ移動禁止
		{
			if (mScrollObj.transform.localPosition.z <= mEndAnchor.transform.localPosition.z)
			{
				mOverFlg |= (int)SCROLL_TYPE.NEAR;
			}
			else if (mScrollObj.transform.localPosition.z >= mStartPos.z)
			{
				mOverFlg |= (int)SCROLL_TYPE.FAR;
			}
		}

        return (!(mOverFlg == 0));
    }

    /// <summary>
    /// 有効範囲タテヨコ内に戻しに行く
    /// </summary>
    /// <returns></returns>
    Vector3 CheckScrollArea(bool _overFlg = false)
    {
        // With true the limits widen by SCROLL_OVER_LENGTH (dragging); with false they are exact
        // (spring-back target). Example for UP with start y 0, end y 100 and margin 20: y 130
        // becomes 120 with true and 100 with false, and y -30 becomes -20 or 0.
        if (_overFlg)
        {
            mScrollOverLength = SCROLL_OVER_LENGTH;
        }
        else
        {
            mScrollOverLength.x = 0;
            mScrollOverLength.y = 0;
            mScrollOverLength.z = 0;
        }

        // Starts from the current position and rewrites only axes beyond a limit; the result sits
        // in TouchManager's shared mCalcVector3, and the returned Vector3 is a copy.
        SingletonCustom<TouchManager>.Instance.mCalcVector3  = mScrollObj.transform.localPosition;
	
		if (mScrollTypeVertical == SCROLL_TYPE.UP)	//下へ移動禁止
		{
			if (mScrollObj.transform.localPosition.y > mEndAnchor.transform.localPosition.y + mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.localPosition.y + mScrollOverLength.y;
			}
			else if (mScrollObj.transform.localPosition.y < mStartPos.y - mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y - mScrollOverLength.y;
			}
		}
		else if(mScrollTypeVertical == SCROLL_TYPE.DOWN)	//上へ移動禁止
		{
			if (mScrollObj.transform.localPosition.y < mEndAnchor.transform.localPosition.y - mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mEndAnchor.transform.localPosition.y - mScrollOverLength.y;
			}
			else if (mScrollObj.transform.localPosition.y > mStartPos.y + mScrollOverLength.y)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mStartPos.y + mScrollOverLength.y;
			}
		}
		
		if (mScrollTypeHorizon == SCROLL_TYPE.LEFT)	//右へ移動禁止
		{
			if (mScrollObj.transform.localPosition.x < mEndAnchor.transform.localPosition.x - mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.localPosition.x - mScrollOverLength.x;
			}
			else if (mScrollObj.transform.localPosition.x > mStartPos.x + mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x + mScrollOverLength.x;
			}
		}
		else if(mScrollTypeHorizon == SCROLL_TYPE.RIGHT) 	//左へ移動禁止
		{
			if (mScrollObj.transform.localPosition.x > mEndAnchor.transform.localPosition.x + mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mEndAnchor.transform.localPosition.x + mScrollOverLength.x;
			}
			else if (mScrollObj.transform.localPosition.x < mStartPos.x - mScrollOverLength.x)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mStartPos.x - mScrollOverLength.x;
			}
		}
		
		if (mScrollTypeDepth == SCROLL_TYPE.FAR)	//後へ移動禁止
		{
			if (mScrollObj.transform.localPosition.z > mEndAnchor.transform.localPosition.z + mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.localPosition.z + mScrollOverLength.z;
			}
			else if (mScrollObj.transform.localPosition.z < mStartPos.z - mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z - mScrollOverLength.z;
			}
		}
		else if(mScrollTypeDepth == SCROLL_TYPE.NEAR) 	//前へ移動禁止
		{
			if (mScrollObj.transform.localPosition.z < mEndAnchor.transform.localPosition.z - mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mEndAnchor.transform.localPosition.z - mScrollOverLength.z;
			}
			else if (mScrollObj.transform.localPosition.z > mStartPos.z + mScrollOverLength.z)
			{
				SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mStartPos.z + mScrollOverLength.z;
			}
		}

        return SingletonCustom<TouchManager>.Instance.mCalcVector3;
    }

    public void SetAutoScrollAnchor(Transform[] _checkObj)
    {
        // Each overload replaces both arrays at the same length, so the buffer stays large enough
        // for CheckClosestObj; entries act as offsets from mDefPos, and here they are the
        // transforms' own localPosition values.
        mAutoScrollAnchor = new Vector3[_checkObj.Length];
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = ( _checkObj[i].transform.localPosition );
        }
    }
    public void SetAutoScrollAnchor(Vector3[] _checkPos)
    {
        mAutoScrollAnchor = new Vector3[_checkPos.Length];
        mAutoScrollAnchorBuf = new Vector3[mAutoScrollAnchor.Length];
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = (_checkPos[i]);
        }
    }
    /// <summary>
    /// _checkPos must hold at least _num entries; only the first _num are used.
    /// </summary>
    public void SetAutoScrollAnchor(Vector3[] _checkPos,int _num)
    {
        mAutoScrollAnchor = new Vector3[_num];
        mAutoScrollAnchorBuf = new Vector3[_num];
        for (int i = 0; i < mAutoScrollAnchor.Length; i++)
        {
            mAutoScrollAnchor[i] = (_checkPos[i]);
        }
    }

    /// <summary>
    /// Picks the auto-scroll target in three passes: nearest anchor, an optional swipe-direction
    /// override, and recovery of the chosen anchor's original index into mNowAnchorNo. The returned
    /// position takes its non-scrolling axes from the current position.
    /// </summary>
    public Vector3 CheckClosestObj()
    {
        int shortObj = 0;
		int i;

		for (i = 0; i < mAutoScrollAnchor.Length; i++)
		{
			// 最短ならshortObjのオブジェクトを記録
			if (SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[shortObj] + mDefPos, mScrollObj.transform.localPosition) >= SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchor[i] + mDefPos, mScrollObj.transform.localPosition))
			{
				// Using >= lets a later anchor at equal distance win; nearness here counts all
				// three axes.
				shortObj = i;
			}

			// Buffer entries keep only the scrolled axes distinct, so the later comparisons ignore
			// the fixed ones.
			mAutoScrollAnchorBuf[i] = mAutoScrollAnchor[i] + mDefPos;
			if (mScrollTypeVertical == SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].y = mScrollObj.transform.localPosition.y;
			}

			if (mScrollTypeHorizon == SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].x = mScrollObj.transform.localPosition.x;
			}
			
			if (mScrollTypeDepth == SCROLL_TYPE.NONE)
			{
				mAutoScrollAnchorBuf[i].z = mScrollObj.transform.localPosition.z;
			}
		}

        int end;
        // The swipe override applies only if the object has moved since the drag began at least
        // the length of TouchManager.MoveDir, and the drag reached AUTO_SCROLL_NEED_LENGTH on a
        // configured horizontal or vertical axis; depth alone never triggers it.
        if (SingletonCustom<TouchManager>.Instance.Length(mScrollObjPosBuf,
			mScrollObj.transform.localPosition) >= SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.MoveDir()))
		{
			bool autoScroll = false;
			if (mScrollTypeHorizon != SCROLL_TYPE.NONE)
			{
				if (SingletonCustom<TouchManager>.Instance.MoveVec2Length().x >= AUTO_SCROLL_NEED_LENGTH) autoScroll = true;
			}

			if (!autoScroll && mScrollTypeVertical != SCROLL_TYPE.NONE)
			{
				if (SingletonCustom<TouchManager>.Instance.MoveVec2Length().y >= AUTO_SCROLL_NEED_LENGTH) autoScroll = true;
			}

			if (autoScroll)
			{
	            // 方向に沿ってソート
	            for (end = 0; end < mAutoScrollAnchorBuf.Length; ++end)
	            {
	                for (i = 0; i < mAutoScrollAnchorBuf.Length - 1; i++)
	                {
	                    if (SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[i], mScrollObj.transform.localPosition) <
	                        SingletonCustom<TouchManager>.Instance.Length(mAutoScrollAnchorBuf[i+1], mScrollObj.transform.localPosition))
	                    {
	                        SingletonCustom<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchorBuf[i];
	                        mAutoScrollAnchorBuf[i] = mAutoScrollAnchorBuf[i + 1];
	                        mAutoScrollAnchorBuf[i + 1] = SingletonCustom<TouchManager>.Instance.mCalcVector3;
	                    }
	                }
	            }
	            // The candidate whose DirVec3 result against the object position is closest to the
	            // reversed swipe direction wins; because of <= and the descending order, ties go
	            // to the later, nearer entry.
	            SingletonCustom<TouchManager>.Instance.mCalcVector3 = -SingletonCustom<TouchManager>.Instance.MoveDir();

				for (i = 0; i < mAutoScrollAnchorBuf.Length; i++)
				{
					if (SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3, SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[i], mScrollObj.transform.localPosition))
					<= SingletonCustom<TouchManager>.Instance.Length(SingletonCustom<TouchManager>.Instance.mCalcVector3, SingletonCustom<TouchManager>.Instance.DirVec3(mAutoScrollAnchorBuf[shortObj], mScrollObj.transform.localPosition)))
					{
						shortObj = i;
					}
				}
			}
		}

        // The sort reordered the buffer, so the original index is found by rebuilding each anchor
        // and comparing. Unity's Vector3 == allows a tiny tolerance, and if nothing matches,
        // mNowAnchorNo keeps its old value.
        for (i = 0; i < mAutoScrollAnchor.Length; i++ )
        {
            // バッファと同じく初期位置を足し、スクロールしない軸を揃えて比べる
            SingletonCustom<TouchManager>.Instance.mCalcVector3 = mAutoScrollAnchor[i] + mDefPos;
            if (mScrollTypeVertical == SCROLL_TYPE.NONE) SingletonCustom<TouchManager>.Instance.mCalcVector3.y = mAutoScrollAnchorBuf[shortObj].y;
            if (mScrollTypeHorizon == SCROLL_TYPE.NONE) SingletonCustom<TouchManager>.Instance.mCalcVector3.x = mAutoScrollAnchorBuf[shortObj].x;
            if (mScrollTypeDepth == SCROLL_TYPE.NONE) SingletonCustom<TouchManager>.Instance.mCalcVector3.z = mAutoScrollAnchorBuf[shortObj].z;
            if ( SingletonCustom<TouchManager>.Instance.mCalcVector3 == mAutoScrollAnchorBuf[shortObj] )
            {
                mNowAnchorNo = i;
            }
        }

		return mAutoScrollAnchorBuf[shortObj];
    }

    public void ForcingMove(Vector3 _pos)
    {
        // _pos is an absolute local position, not an anchor offset; StateAutoScroll still replaces
        // its non-scrolling axes with the current ones.
        mAutoScrollPos = _pos;
        SetState(StateAutoScroll);
    }
    public void ForcingMove(int _anchorNo)
    {
        // _anchorNo must be a valid index; mNowAnchorNo is updated before the move finishes.
        mAutoScrollPos = (mAutoScrollAnchor[_anchorNo] + mDefPos );
        mNowAnchorNo = _anchorNo;
        SetState(StateAutoScroll);
    }

    public void SetDisableFlg(bool _flg) { mDisableFlg = _flg; }
    public static void SetAllDisableFlg(bool _flg) { mAllDisableFlg = _flg; }
    /// <summary>
    /// True from the drag threshold until an auto-scroll settles.
    /// </summary>
    public bool GetScrollFlg() { return mScrollFlg; }
    /// <summary>
    /// Tests one bit of the last IsOutScrollArea result: with mOverFlg 12 (DOWN|LEFT), DOWN and
    /// LEFT give true, and NONE always gives false.
    /// </summary>
    public bool IsOverScroll(SCROLL_TYPE _flg) { return (!((mOverFlg & (int)_flg) == 0)); }
    public int GetOverScrollFlg() { return mOverFlg; }
    public int GetNowAnchorNo() { return mNowAnchorNo; }

	/// <summary>
	/// Recomputes the same area as StateScrollCheck into the shared buffers; StateScrollCheck
	/// rebuilds them before each area test, so drawing does not change input handling.
	/// </summary>
	void OnDrawGizmos()
	{
		if( SHOW_TOUCH_AREA )
		{
            mEffectAreaCenterBuf.x = transform.position.x + mEffectAreaCenter.x;
            mEffectAreaCenterBuf.y = transform.position.y + mEffectAreaCenter.y;
            mEffectAreaCenterBuf.z = transform.position.z;
            
            mEffectAreaSizeBuf.x   = mEffectAreaSize.x;
            mEffectAreaSizeBuf.y   = mEffectAreaSize.y;
            mEffectAreaSizeBuf.z   = 0;

			Gizmos.color = mGizmosColor;
			Gizmos.DrawCube(mEffectAreaCenterBuf, mEffectAreaSizeBuf);
			Gizmos.color = mGizmosWireColor;
			Gizmos.DrawWireCube(mEffectAreaCenterBuf, mEffectAreaSizeBuf);
		}
	}	

	/// <summary>
	/// World-space distance between mTouchDownObjPos and mScrollObj's current position.
	/// </summary>
	public float GetScrollLength()
	{
		return SingletonCustom<TouchManager>.Instance.Length(mTouchDownObjPos, mScrollObj.transform.position);
	}
    /// <summary>
    /// Set in Start; base point for all anchor offsets.
    /// </summary>
    Vector3 mDefPos;
}
