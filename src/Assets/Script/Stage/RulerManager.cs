/*
 * Drives the active ruler each frame. While the ruler is appearing, the time since start is
 * compared with TIME_APPER to switch it to standby. While it is in standby, a touch is tracked: a
 * press records a start point, later frames update an end point, and releasing finger 0 calls
 * RulerBlow.
 */
using UnityEngine;

public class RulerManager : SingletonCustom <RulerManager> 
{
	[Label("ステージのカメラ")]
	public Camera stageCamera;	
	[Label("矢印の画像")]
	public tk2dSpriteController puckArrow;//矢印	
	[Label("使う定規")]
	public RulerScript activeRuler;
	[Label("生成の秒数")]
	public float TIME_APPER;
	private Vector3 touchPosFirst;
	private Vector3 touchPosEnd;
	private Vector2 mPuckArrowDefScale;
	private Vector2 mPuckArrowDefScaleBuf;
	private bool touchFlg;
	private bool mtouchFlg;
	private float mtouchTimeCnt;
	private float timeCnt;//初速度の計算用

	// Use this for initialization
	void Start () {
	}
	
	void Update () {
		//初速度の時間加算
		timeCnt += Time.deltaTime;

		if (activeRuler.IsApper()) {
			// timeCnt starts at zero and is not reset in this class, so with TIME_APPER at 1 the
			// standby request is made on every appear frame after one second.
			if (timeCnt > TIME_APPER) {
				activeRuler.STATE_STANDBY();
			}
		} else if (activeRuler.IsStandby()) {			
			TouchCheck();
		}
		
	}

	private void TouchCheck() {
		if (SingletonCustom<TouchManager>.Instance.CheckTouchDown(0) || SingletonCustom<TouchManager>.Instance.CheckTouchDown(1)) {
			// With two or more fingers the start point is the midpoint of fingers 0 and 1, e.g.
			// (100,200) and (300,400) give (200,300).
			if (SingletonCustom<TouchManager>.Instance.GetTouchCount() >= 2) {
				//マルチタッチ
				mtouchFlg  = true;
				touchPosFirst = (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX,0) 
					+ SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX,1)) / 2.0f;
			} else {
				//シングルタッチ
				mtouchFlg = false;
				touchPosFirst = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0);
			}
			touchFlg = true;
		}
		
		// The end point follows the same rule as the start: the midpoint for multi-touch, finger 0
		// otherwise.
		if (touchFlg) {
			if (mtouchFlg) {
				touchPosEnd = (SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 0) +
					SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.MAX, 1)) / 2.0f;
			} else {
				mtouchTimeCnt -= (mtouchTimeCnt > 0.0f) ? Time.deltaTime : 0.0f;
				if (mtouchTimeCnt <= 0.0f) mtouchFlg = false;
				touchPosEnd = SingletonCustom<TouchManager>.Instance.GetTouchPos(TouchManager.TOUCH_TYPE.DOWN, 0);
			}
		
		}
		// Only releasing finger 0 triggers RulerBlow, even when the gesture began with two
		// fingers.
		if(touchFlg && SingletonCustom<TouchManager>.Instance.CheckTouchUp(0))//タッチ終了時
		{
			RulerBlow();
		}
	}

	private void RulerBlow() {
	}
	
}
