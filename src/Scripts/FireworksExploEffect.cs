using UnityEngine;

/// <summary>
/// Rises while slowing linearly, at mShotSpeed at spawn and half that halfway through
/// startLifetime. Then it explodes, replays the explosion whenever it stops, and destroys itself
/// once the explosion's startLifetime has passed.
/// </summary>
public class FireworksExploEffect : MonoBehaviour {

	/*------------------- 変数宣言 ここから -------------------*/
	//  自身の持つエフェクト
	private ParticleSystem mFireBallEffect = null;
	
	//  爆発エフェクトのパーティクルシステム
	public ParticleSystem mExploEffect = null;
	
	//  演出を実行中かどうか
	private bool mPlayFlg = false;
	
	//  生存可能時間をカウント
	private float mTime = 0;
	
	//  射出速度（バラバラになるように調整）
	float mShotSpeed = 0;
	
	/*------------------- 変数宣言 ここまで -------------------*/

	/*------------------- Unity標準組込み関数 ここから -------------------*/

	// 初期化
	void Awake()
	{
		//  初期化
		mTime = 0;
		// false means the rising phase, true means the exploding phase.
		mPlayFlg = false;
	
		//  自身のパーティクルシステム保存
		mFireBallEffect = GetComponent<ParticleSystem>();
		
		//  エフェクト再生
		mFireBallEffect.Play( false );
		
		//  射出スピードを調整
		mShotSpeed = Random.Range( 1.0f, 1.5f );
	}

	// Update is called once per frame
	void Update ()
	{
		//  寿命が過ぎるまで上に飛ばす
		mTime += Time.deltaTime;
		
		//  まだ爆発演出を再生してなかったら
		if (( mTime >= mFireBallEffect.startLifetime )&&( !mPlayFlg ))
		{
			//  エフェクト再生停止
			mFireBallEffect.Stop( false );
		
			//  最終的に爆発して終了
			mExploEffect.Play();
		
			//  爆発音再生
			switch ( Random.Range( 0, 3 ) )
			{
				case 0:
					break;
				case 1:
					break;
				case 2:
					break;
			}
			
			//  実行フラグをON
			mPlayFlg = true;
		
			// Restarts the count so the destroy check below measures from the explosion, not from
			// spawn.
			mTime = 0;
		}
		
		//  パーティクルが上昇してたら
		if ( !mPlayFlg )
		{
			//  上にバラバラなスピードで吹っ飛ばす
			gameObject.transform.Translate( 0, mShotSpeed*( 1.0f - ( mTime / mFireBallEffect.startLifetime ) )*Time.deltaTime, 0 );
		}
		else
		{
			//  爆発し終わっていたら 
			if ( !mExploEffect.isPlaying )
			{
				//  もう一度再生
				mExploEffect.Play();
				
				//  爆発音再生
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
		}
		
		//  爆発演出終了するのを確認してから
		if (( mTime >= mExploEffect.startLifetime )&&( mPlayFlg ))
		{
			//  消える
			Destroy( gameObject );
		}
	}
}
