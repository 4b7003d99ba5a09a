/*
 * Places a marker line at the stored endless-mode best score, or hides it when that score is zero.
 */
using UnityEngine;


//==========================
//   最高距離ライン制御クラス
//==========================
public class MaxDistanceLineManager : SingletonCustom<MaxDistanceLineManager>
{
	public GameObject LineAnchor;

	
	// 最高距離にラインを表示
	public void ShowMaxDistanceLine( Vector3 _maxScorePos, Camera _camera )
	{
		if ( GameSaveData.GetEndlessMaxScore() != 0 )
		{
			// The score position is projected to screen space by _camera, then back into world
			// space by the main camera. The x is then fixed at 375 and the local z at 0.
			CalcManager.mCalcVector3 = GlobalCameraManager.Instance.GetMainCamera().camera.ScreenToWorldPoint( _camera.WorldToScreenPoint(_maxScorePos) );

			LineAnchor.transform.position = new Vector3( 375.0f, CalcManager.mCalcVector3.y, CalcManager.mCalcVector3.z);
			LineAnchor.transform.SetLocalPositionZ(0);
			LineAnchor.SetActive(true);
		}
		else
		{
			LineAnchor.SetActive(false);
		}
	}

}
