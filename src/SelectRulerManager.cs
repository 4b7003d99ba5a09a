/*
 * Turns the preview ruler owned by Scene_RulerSelect. While a touch that started on mHitCheck is
 * held, finger movement rotates it on X and Y. Otherwise it spins until the first drag, and
 * SetEraserScale sizes each new preview and restarts the spin.
 */
using UnityEngine;

public class SelectRulerManager : MonoBehaviour
{
	//使用する消しゴムアンカー
	public GameObject mSelectEraserAnchor;
	//消しゴム選択画面クラス
	public Scene_RulerSelect mSceneEraserSelect;
	//タッチチェック用のオブジェクト
	public GameObject mHitCheck;

	/// <summary>
	/// Spin rate in degrees per second, since Update multiplies it by Time.deltaTime.
	/// </summary>
	private float SELECT_OBJ_ROT = 12.566371f;
	//消しゴムサイズ使いまわすかも
	private float[] RulerScale = new float[] {
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200,
		200
	};
	//ペンのサイズ
	private float[] PenScale = new float[] {
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		300,
		320
	};

		//タッチオブジェクトがタッチされたかを管理
		private bool mTouchFlg;
		private bool mAutoRotFlg;
		private SelectObjectEraser[] mSelectObjectEraser;

		public void Awake ()
		{
			// Writes into CalcManager's shared scratch vector, which Update overwrites before each
			// use.
			CalcManager.mCalcVector3.x = 40.0f;
			CalcManager.mCalcVector3.y = 240.0f;
			CalcManager.mCalcVector3.z = 20.0f;
			mTouchFlg = false;
			mAutoRotFlg = true;
		}

	//外部からパックの番号を設定する
	public void SetSelectPuckNo (int _no,int colorType = 0)
	{
		
	}

	//外部から選択しているパックの番号を取得する
	public int GetSelectPuckNo ()
	{
		return 0;
	}

	//外部からボタンした時にRotを変更する
	public void ResetRot ()
	{
		
	}


	public void Update ()
	{
		//タッチオブジェクトがタッチされているかを取得
		if(SingletonCustom<TouchManager>.Instance.TouchFlg(0))
		{
			//タッチボタンの取得
			if (SingletonCustom<TouchManager>.Instance.CheckHitObject (mHitCheck, 0)) {
				// Set only when the touch hits mHitCheck, then held until release even if the
				// finger leaves it.
				mTouchFlg = true;
			}
		}else{
			mTouchFlg = false;
		}

		//タッチされた場合
		if (mTouchFlg == true && mSceneEraserSelect.GetSelectEraserObject () != null) {
			//X軸Y軸のみ回転に設定
			CalcManager.mCalcVector3.x = SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos ().y;
			// The vertical delta turns the preview about X and the negated horizontal delta turns
			// it about Y, in degrees per frame.
			CalcManager.mCalcVector3.y = -SingletonCustom<TouchManager>.Instance.GetMouseDeltaPos ().x;
			CalcManager.mCalcVector3.z = 0;
			mSceneEraserSelect.GetSelectEraserObject ().transform.Rotate (CalcManager.mCalcVector3);
			// A drag stops the spin until SetEraserScale restarts it for a new preview.
			mAutoRotFlg = false;
		}
		//タッチされていない場合は常時自動回転する、Y軸のみ回転させる
		if (mAutoRotFlg==true&&mSceneEraserSelect.GetSelectEraserObject () != null) {
			mSceneEraserSelect.GetSelectEraserObject ().transform.Rotate (new Vector3 (0,SELECT_OBJ_ROT, 0) * Time.deltaTime);
		}
	}

	//消しゴムにサイズを設定する
	//model_transform Object modelのTransform
	//_no 消しゴム番号
	//isEraser 消しゴムorペンかどうか
	public void SetEraserScale (Transform model_transform, int _no, bool isEraser = true)
	{
		if (isEraser == true) {
			model_transform.localScale = new Vector3 (RulerScale [_no], RulerScale [_no], RulerScale [_no]);
		} else {
			model_transform.localScale = new Vector3 (PenScale [_no], PenScale [_no], PenScale [_no]);
		}
		mAutoRotFlg = true;
	}
}
