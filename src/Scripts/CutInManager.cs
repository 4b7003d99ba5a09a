/*
 * Slides a point-award cut-in across the screen. ShowCutIn clones the mPointAddObject template and
 * writes the value into it through SetPoint. It then queues two iTween moves on the clone: the
 * first eases it to the horizontal screen center over one second, and the second waits 1.75
 * seconds and eases it to 1200 units left of center. When the second move finishes, iTween calls
 * OnCompleteAnimation on this manager with the clone, and that method destroys it.
 */
using UnityEngine;

public class CutInManager : SingletonCustom<CutInManager>
{
	/*---------------------- 変数宣言  ここから ----------------------*/
	public PointAddDialog mPointAddObject = null;
	/// <summary>
	/// Holds only the latest clone and each call overwrites it; cleanup goes through the tween's
	/// oncompleteparams, so overlapping cut-ins are each still destroyed.
	/// </summary>
	private PointAddDialog mCutInObj = null;
	/*---------------------- 変数宣言  ここまで ----------------------*/

	/*--------------- Unity組み込み関数 ここから ---------------*/
	private void Start()
	{
		/*------------ 初期化情報設定 ここから ------------*/
		//  親オブジェクトの座標設定
		transform.position = new Vector3( GlobalCameraManager.Instance.GetWidth()/2+1200, GlobalCameraManager.Instance.GetHeight() / 2 + 178f, 120.0f );
		
		/*------------ 初期化情報設定 ここまで ------------*/
	}
	/*--------------- Unity組み込み関数 ここから ---------------*/
	
	/*-------------------- public関数 ここから --------------------*/
	public void ShowCutIn( int _value = 100 )
	{
		//  複製
		mCutInObj = (PointAddDialog)Instantiate( mPointAddObject );
		
		//  点数を変更
		mCutInObj.SetPoint( _value );
	
		//  openアニメーション
		iTween.MoveTo( mCutInObj.gameObject, iTween.Hash( iTween.PARAM_LIST.X, GlobalCameraManager.Instance.GetWidth()/2,
														 iTween.PARAM_LIST.TIME, 1.0f,
														 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
														) );
		
		// The delay counts from when the tween is added, so the clone reaches center at 1.0 s,
		// rests about 0.75 s, and is gone at about 2.75 s.
		iTween.MoveTo( mCutInObj.gameObject, iTween.Hash( iTween.PARAM_LIST.X, GlobalCameraManager.Instance.GetWidth()/2-1200,
														 iTween.PARAM_LIST.TIME, 1.0f,
														 iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack,
														 iTween.PARAM_LIST.DELAY, 1.75f,
														 "oncomplete", "OnCompleteAnimation",
														 "oncompletetarget", gameObject,
														 "oncompleteparams", mCutInObj.gameObject
														) );
														
	}
	/*-------------------- public関数 ここまで --------------------*/


	/*-------------------- private関数 ここから --------------------*/
	private void OnCompleteAnimation( GameObject _cutInObj )
	{
		//  生存してたら
		if ( _cutInObj != null )
		{
			// The null check covers a clone that was already destroyed elsewhere before the exit
			// tween completed.
			Destroy( _cutInObj );
		}
	}
	/*-------------------- private関数 ここまで --------------------*/
}
