using UnityEngine;

/// <summary>
/// Destroys itself 5 s after Play is called.
/// </summary>
public class ObjDeleteEffect : MonoBehaviour {
	/*------------------- 変数宣言 ここから -------------------*/
	/*仮--------------*/

	float mDestroyTime = 0.0f;
	
	//	エフェクト
	public ParticleSystem mDeleteEffect;
	
	//	プレイフラグ
	private bool mPlayFlg;
	/*------------------- 変数宣言 ここまで -------------------*/

	public void Awake()
	{
		//	初期化
		mDestroyTime = 5.0f;
		// The countdown does not run until Play sets this.
		mPlayFlg = false;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		//	プレイフラグがONだったら
		if ( mPlayFlg )
		{
			//	消えるまでの時間をへらす
			mDestroyTime -= Time.deltaTime;
		
			//	消えるへたら
			if ( mDestroyTime < 0.0f )
			{
				//	自分自身を削除
				Destroy( gameObject );
			}
		}
		
	}
	
	/*------------------- Unity標準組込み定義関数 ここから -------------------*/
	
	//	エフェクトを再生開始
	public void Play()
	{
		mPlayFlg = true;
	}
	
	//	衝突してエフェクトのスケール比を変更
	public void SetEffectMag( float _mag )
	{
		//	サイズ変更
		mDeleteEffect.startSize *= ( 1+(_mag-1)*0.5f );
		
		//	スケール変更
		(CalcManager.mCalcVector3) = mDeleteEffect.transform.localScale;
		// x and z scale by the full _mag, while size and emission grow by half the excess. _mag 3
		// gives ×3 here and ×2 for those; y is unchanged.
		CalcManager.mCalcVector3.x *= ( _mag );
		CalcManager.mCalcVector3.z *= ( _mag );
		mDeleteEffect.transform.localScale = (CalcManager.mCalcVector3);
		
		//	エミッション変更
		mDeleteEffect.emissionRate *= ( 1+(_mag-1)*0.5f );

	}
	
	/*------------------- 標準的ではない組込み定義関数 ここまで -------------------*/
	//	get
	public ParticleSystem GetEffect()
	{
		return mDeleteEffect;
	}
	
	//	set
	public void SetEffect( ParticleSystem _effect )
	{
		mDeleteEffect = _effect;
	}
	
}
