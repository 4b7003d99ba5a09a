/*
 * Spawns fireworks in bursts through the StateBaseClass state mechanism, with Start registering
 * ShotOffFireworks as the state. Each call instantiates one or two randomly chosen prefabs at this
 * position, shifted up to 1.5 units along X, and parents them here. It then stores a random 0.15
 * to 0.5 s in the inherited mIntervalTime.
 */
using UnityEngine;

public class FireworksEffect : StateBaseClass {

	/*------------------- 変数宣言 ここから -------------------*/
	//  花火エフェクトプールファクトリー
	public GameObject[] mFireworksEffectPref = null;
	
	//  花火エフェクトオブジェクトポインタ
	private GameObject mFireworksEffect = null;
	
	//  同じタイミングで何個出すか
	int mCreateNum = 0;
	/*------------------- 変数宣言 ここまで -------------------*/

	/*------------------- Unity標準組込み関数 ここから -------------------*/
	void Start()
	{
		//  初期設定
		SetState( ShotOffFireworks, true );
	}
	/*------------------- Unity標準組込み関数 ここまで -------------------*/

	public void ShotOffFireworks()
	{
		//  同タイミングで打ち上げる数をランダムで設定
		mCreateNum = Random.Range( 1, 3 );
		
		// Random.Range(1, 3) with ints yields 1 or 2, so each burst makes one or two shells.
		for ( int i=0; i<mCreateNum; ++i )
		{
			//  位置をランダムでずらす
			(CalcManager.mCalcVector3) = transform.position;
			// CalcManager.mCalcVector3 is a static scratch vector read straight back by
			// Instantiate below, so nothing may reuse it in between.
			CalcManager.mCalcVector3.x += Random.Range( -1.5f, 1.5f );
			
			//  作る
			CalcManager.mCalcInt = Random.Range( 0, mFireworksEffectPref.Length );
			mFireworksEffect = (GameObject)Instantiate( mFireworksEffectPref[CalcManager.mCalcInt], CalcManager.mCalcVector3, mFireworksEffectPref[CalcManager.mCalcInt].transform.rotation );
			
			//  花火のうわさをGEに乗せる
			mFireworksEffect.transform.parent = transform;
			
			switch ( Random.Range( 0, 3 ) )
			{
				case 0:
					
					break;
				case 1:
					
					break;
				case 2:
					
					break;
			}
		}
		
		// This is rolled once per burst, after all shells are made.
		mIntervalTime = Random.Range( 0.15f, 0.5f );
	}
}
