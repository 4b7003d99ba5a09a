/*
 * Holds shared state for placed stage objects: effect prefabs, material, type and movement
 * settings that other code fills in through the setters. Awake resets the flags. Update drives an
 * optional back-and-forth motion by writing the rigidbody velocity every frame, once SetMoveDir or
 * SetMoveFlg has switched moving on and the spawn delay has run out.
 */
using UnityEngine;

public class MainObjectBase : MonoBehaviour 
{
	//----------
	//	エフェクト
	//----------
	protected ParticleSystem 	mApperEffectPref;							//出現エフェクト

	protected ParticleSystem		mApperEffect;								//格納用

	protected ObjDeleteEffect		mDeleteEffectPref;							//消されるエフェクト

	protected ObjDeleteEffect		mDeleteEffect;								//格納用
	protected bool					mDeleteEffectFlg;							//消されるエフェクト再生フラグ

	//----------
	//	マテリアル
	//----------
	protected Material				mMaterial;									//オブジェクトのマテリアル

	//----------
	//	フラグ系
	//----------
	protected bool					mCreateEffectFlg;							//生成エフェクト生成されているかどうかのフラグ
	protected bool					mMoveFlg;									//移動するかどうかのフラグ

	//-----
	//	移動俗性系
	//-----
	protected float					mMoveTime;
	protected Vector3				mMoveDir;

	//-----
	//	プロパティ系
	//-----
	protected int					mType;										//オブジェクトの素材(硬さ)

	//-----
	//	定数
	//-----
	protected Vector3 MOVE_MAG	= new Vector3( 1.8f, 0.0f, 2.0f );				//移動途中の速さ調整
	protected float MOVE_SPEED	= 1.0f;											//移動速度
	/// <summary>
	/// Counted down in Update from the first frame even while moving is off, so an object switched
	/// to moving after 3.5 seconds starts at once.
	/// </summary>
	protected float MoveDelayTime = 3.5f;										//移動の遅延(スポーン時うまく移動できないため)

	//-----
	//	初期化
	//-----
	public void Awake(){
		mCreateEffectFlg = true;
		mMoveFlg = false;
		mMoveTime = 0;
		mDeleteEffectFlg = true;
	}

	//-----
	//	毎フレーム処理
	//-----
	public void Update(){

		MoveDelayTime -= Time.deltaTime;

		if( mMoveFlg &&  MoveDelayTime < 0.0f)
		{
			mMoveTime += Time.deltaTime;
			
			// Velocity is cos(mMoveTime) times mMoveDir, scaled per axis by MOVE_MAG. With
			// mMoveDir (1,0,1) it starts at (1.8,0,2), reaches zero near 1.57 s, then reverses,
			// swinging with a period of about 6.28 s. The zero y factor also forces vertical
			// velocity to zero each frame.
			CalcManager.mCalcVector3 = Mathf.Cos( mMoveTime ) * mMoveDir;
			CalcManager.mCalcVector3.x *= MOVE_MAG.x;
			CalcManager.mCalcVector3.y *= MOVE_MAG.y;
			CalcManager.mCalcVector3.z *= MOVE_MAG.z;
			
			gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
		}
	}

	//-----
	//	オブジェクト削除
	//-----
	public void ObjectDestroy(){
		Destroy( this.gameObject );
	}

	//----------
	//	マテリアルを設定する
	//----------
	public void SetMaterial( Material _material ){
		mMaterial = _material;
	}

	//----------
	//	生成したらこのオブジェクトが、再生成されないようにフラグをoffにする
	//----------
	public void SetCreateEffectFlg( bool _flg ){
		mCreateEffectFlg = _flg;
	}

	//----------
	//	出現エフェクトを入れる
	//----------
	public void SetApeerEffect( ParticleSystem _ApperEffect )
	{
		mApperEffectPref = _ApperEffect;
	}

	//----------
	//	削除エフェクトを入れる
	//----------
	public void SetDeleteEffect( ObjDeleteEffect _DeleteEffect )
	{
		mDeleteEffectPref = _DeleteEffect;
	}

	//----------
	//	移動するかどうかのフラグ設定
	//----------
	public void SetMoveFlg( bool _flg ){
		mMoveFlg = _flg;
	}

	/// <summary>
	/// Setting a direction also turns moving on, so a separate SetMoveFlg call is not needed.
	/// </summary>
	public void SetMoveDir( Vector3 _moveDir ){
		mMoveFlg = true;
		mMoveDir = _moveDir;
	}

	//----------
	//	オブジェクトの種類の設定
	//----------
	public void SetObjectType( int _type ){
		mType = _type;
	}

	//----------
	//	オブジェクトの種類を取得
	//----------
	public int GetObjectType(){
		return mType;
	}
}
