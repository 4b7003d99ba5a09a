/*
 * Sets up the endless stage through mStageManager. CreateEndlessStage stores the Z offset from
 * mFieldCenterAnchor to the prefab center in mFieldCenterLength. CreateObjectEndlessStage has the
 * stage manager build the first section. In single mode it uses the saved endless progress;
 * otherwise it uses the caller's object and player counts.
 */
using UnityEngine;

public class Main3DObjectManger : MonoBehaviour {
	
	/*------------------ 変数宣言 ここから ------------------*/
	
	public StageManager mStageManager = null;		//	ステージビュアー（cs）
	
	//	固定値身内
	public GameObject mFieldCenterPref = null;		//	ステージの中央となるオブジェクト（物理的な中央値とは異なる外側の始点が基準）
	public Transform  mFieldCenterAnchor = null;	//	実質的な中心（ズームする瞬間を決めるため必要）
	
	//	計算用
	private float mFieldCenterLength = 0;			//	ズームアップする位置を割り出すために必要な数値
	private float mFieldDefLength = 0;				//	箱を生成する時の検知距離計算に使用
	
	//	立ち上げ時に生成するゲームオブジェクト
	private GameObject mFieldCenter = null;			//	現在使用しているステージの中央となるオブジェクト
	
	
	private float[] mCaneraFieldOfViewMag = { 0.075f, 0.065f, 0.075f };		//	FieldOfViewを変更するタイミングと度合い  
	
	//	カメラ
	public Camera m3DCamera = null;
	
	/*------------------ 変数宣言 ここまで ------------------*/
	
	//	エンドレスステージ生成
	public void CreateEndlessStage()
	{
		//  あと何m？
		mFieldCenterLength = mFieldCenterPref.transform.position.z - mFieldCenterAnchor.transform.position.z;
	}
	
	//	エンドレスステージオブジェクト生成
	public void CreateObjectEndlessStage( bool _singleModeFlg, int _objNum=0, int _playerNum=2 )
	{
		// In single mode, saved progress n gives the first argument n / 5 % 3 by integer division:
		// n 0 to 4 gives 0, 5 to 9 gives 1, 10 to 14 gives 2, and 15 gives 0 again. _objNum and
		// _playerNum are ignored, and 0 and 2 are passed instead.
		if ( _singleModeFlg == true )
		{
			//  消しゴムを生成
			//	1シーンにするためここでは枠の初回を作るのみ
			mStageManager.CreateEndlessStage( GameSaveData.LoadEndlessNowData() / 5 % 3, GameSaveData.LoadEndlessNowData(), true ,0,2 );
		}
		else
		{
			//  消しゴムを生成
			mStageManager.CreateEndlessStage( 0, 0, false, _objNum, _playerNum );
		}
	}
	
	//	検知距離取得
	public float GetDefLength()
	{
		return mFieldDefLength;
	}
	
	public void AllDeleteObject()
	{
		mStageManager.AllDeleteObject();
	}
}
