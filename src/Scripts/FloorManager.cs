/*
 * Keeps two floor tiles leapfrogging along Z so the ground seems endless. MoveFloor finds the tile
 * whose center lies within 70 units of the ruler's z. It then puts the other tile 140 units ahead
 * of or behind that tile, on the side of the center where the ruler sits. SetFloorPos and
 * GetFloorPos give direct access to a tile by index.
 */
using UnityEngine;

public class FloorManager : SingletonCustom<FloorManager> {

	/*----------- 変数宣言 ここから -----------*/
	public Transform[] mFloorObject = new Transform[2];	//	ステージとなるオブジェクト２つのデータ
	/*----------- 変数宣言 ここまで -----------*/

	/*----------- Unity標準の組込み関数 ここから -----------*/

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	/*----------- Unity標準の組込み関数 ここまで -----------*/

	/*----------- 標準的ではない組込み定義関数 ここから -----------*/
	
	//  背景がスクロールしているように見せかけるためのオブジェクト移動関数
	//  定規の位置に寄って背景を動かすと擬似進行を表現できる
	//  プレイヤーが止まって触覚が動いているだけのように見えるが視点の都合上前に進んでるように見える
	public	void MoveFloor( Vector3 _rulerPos )
	{
		
		//  背景張り替え
		if ( _rulerPos.z > mFloorObject[0].position.z-70.0f )
		{
			if ( _rulerPos.z < mFloorObject[0].position.z+70.0f )
			{
				// Example: with tile 0 at z 0, a ruler at z 30 sends tile 1 to z 140, and a ruler
				// at z -30 sends it to z -140.
				if ( _rulerPos.z > mFloorObject[0].position.z )
				{
					mFloorObject[1].position = new Vector3( mFloorObject[1].position.x, mFloorObject[1].position.y,  mFloorObject[0].position.z+(70.0f*2) );
				}
				else
				{
					mFloorObject[1].position = new Vector3( mFloorObject[1].position.x, mFloorObject[1].position.y,  mFloorObject[0].position.z-(70.0f*2) );				
				}
				
				// Returning here gives tile 0 priority when the ruler is inside both bands, so
				// tile 1's band is not checked.
				return;
			}
		}
		
		// This is reached only when the ruler is outside tile 0's band. The bounds are strict, so
		// with tiles at 0 and 140 a ruler at exactly z 70 is in neither band and nothing moves.
		if ( _rulerPos.z > mFloorObject[1].position.z-70.0f )
		{
			if ( _rulerPos.z < mFloorObject[1].position.z+70.0f )
			{
				if ( _rulerPos.z > mFloorObject[1].position.z )
				{
					mFloorObject[0].position = new Vector3( mFloorObject[0].position.x, mFloorObject[0].position.y,  mFloorObject[1].position.z+(70.0f*2) );
				}
				else
				{
					mFloorObject[0].position = new Vector3( mFloorObject[0].position.x, mFloorObject[0].position.y,  mFloorObject[1].position.z-(70.0f*2) );				
				}
				
			}
		}

	}
	
	/*----------- 標準的ではない組込み定義関数 ここまで -----------*/

	/*----------- get/set関数 ここから -----------*/
	//  場所再指定
	public void SetFloorPos( int _no, Vector3 _pos )
	{
		// _no must be a valid index into mFloorObject; other values throw
		// IndexOutOfRangeException, and the same holds for GetFloorPos.
		mFloorObject[_no].position = _pos;
	}
	
	public Vector3 GetFloorPos( int _no )
	{
		return mFloorObject[_no].position;
	}
	/*----------- get/set関数 ここまで -----------*/
}
