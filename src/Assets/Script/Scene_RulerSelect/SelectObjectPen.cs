/*
 * Rotates the eraser that the ruler select scene reports as selected. Update spins it about world
 * y until a touch lands on mHitCheck. While that touch is held, the mouse delta turns it about
 * world x and y, and the spin stays off. SetEraserScale sizes an eraser from a table and turns the
 * spin back on.
 */
using UnityEngine;

///<summary>
///ペン選択時の動作GUIコントローラー
///</summary>
public class SelectObjectPen : MonoBehaviour {

	public GameObject[] mSelectPuckObj;
	public GameObject mHitCheck;
	public GameObject mSelectEraserAnchor;
	public Scene_RulerSelect mSceneEraserSelect;

	private bool mTouchFlg = false;
	private bool mAutoRotFlg = false;
	private SelectObjectEraser[] mSelectObjectEraser;

	/// <summary>
	/// 40π/10 is about 12.57, used as degrees per second of spin.
	/// </summary>
	private float SELECT_OBJ_ROT = 40.0f * Mathf.PI / 10;
	/// <summary>
	/// Holds 16 entries, one per eraser number 0 to 15; the same value is applied on all three
	/// axes.
	/// </summary>
	private float[] mEraserScale = {
		200, 200, 200, 200, 200, // 1-5 大
		130, // 6 小
		150, 180, 180, 180, 180, 180, 180, 180, 180, 180, // 7-16 = 大
	};

	//---------------------------------------------------
	///<summary>
	///初期化
	///</summary>
	public void Awake() {
		CalcManager.mCalcVector3.x = 40.0f;
		CalcManager.mCalcVector3.y = 240.0f;
		CalcManager.mCalcVector3.z = 20.0f;
		mTouchFlg = false;
		mAutoRotFlg = true;
	}

	public void SetSelectPuckNo( int _no, int colorType = 0 ) {
	}

	public int GetSelectPuckNo() {
		return 0;
	}

	public void ResetRot() {
	}

	public void Update() {

		if( TouchManager.Instance.TouchFlg() ) {
			if( TouchManager.Instance.CheckHitObject( mHitCheck ) ) {
				mTouchFlg = true;
			}
		}
		else {
			mTouchFlg = false;
		}

		if( mTouchFlg ) {
			CalcManager.mCalcVector3.x = TouchManager.Instance.GetMouseDeltaPos().y;
			CalcManager.mCalcVector3.y = -TouchManager.Instance.GetMouseDeltaPos().x;
			CalcManager.mCalcVector3.z = 0;

			mSceneEraserSelect.GetSelectEraserObject().transform.Rotate( CalcManager.mCalcVector3, Space.World );
			mAutoRotFlg = false;
		}

		if( mAutoRotFlg && mSceneEraserSelect.GetSelectEraserObject() != null ) {
			mSceneEraserSelect.GetSelectEraserObject().transform.Rotate( new Vector3( 0, SELECT_OBJ_ROT, 0 ) * Time.deltaTime, Space.World );
		}
	}

	public void SetEraserScale( Transform _eraser, int _no ) {
		_eraser.localScale = new Vector3( mEraserScale[_no], mEraserScale[_no], mEraserScale[_no] );

		mAutoRotFlg = true;
	}
}
