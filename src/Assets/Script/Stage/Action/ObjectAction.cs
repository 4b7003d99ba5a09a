/*
 * Pushes an object toward an anchor once a TargetPack object touches this one. The direction is
 * fixed in Start from the two starting positions. After contact and the start interval, Update
 * adds force along it and torque each frame. The pushing stops for good once the object has
 * dropped mDropDistance below its start height.
 */
using UnityEngine;

public class ObjectAction : MonoBehaviour {

	// 動く対象
	[ LabelAttribute( "オブジェクト" ) ]
	[ SerializeField ]
	private GameObject mObject;

	// 動く目的地
	[ SerializeField ]
	[ LabelAttribute( "向かう場所" ) ]
	private GameObject mMoveAnchor;

	// 落ちた判定にするまでの（くらいいるか？）
	[ LabelAttribute( "消しゴムが落ちた判定になるYの距離" ) ]
	[ SerializeField ]
	private float mDropDistance = 2.0f;

	// 進む速度
	[ SerializeField ]
	[ LabelAttribute( "速度" ) ]
	private float mMoveSpeed = 10;

	// 発動するまでのインターバル
	[ SerializeField ]
	[ LabelAttribute( "動き始めるまでのインターバル" ) ]
	private float mStartInterval = 2.0f;

	// 回転速度
	[ SerializeField ]
	[ LabelAttribute( "回転力" ) ]
	private Vector3 mRotPower = new Vector3( 0, 10, 0 );

	// ↓は処理用変数

	// 落ちたかどうか
	private bool mIsDrop = false;

	// 進ませる方向（初期設定時に決めてベクトル正規化している）
	private Vector3 mMoveDir;

	// もう動いている途中だったら動かさない
	private bool mIsStart = false;

	// 開始位置
	private Vector3 mStartPos;

	//-----------------------------------
	// 動きを開始する前に準備しておくこと
	//-----------------------------------
	void Start () {

		// 開始位置を保存
		mStartPos = mObject.transform.position;

		// 移動方向を正規化しておく
		mMoveDir = Vector3.Normalize( mMoveAnchor.transform.position - mObject.transform.position );
	}

	//--------------------------
	// 実際に動かす
	//--------------------------
	void Update () {

		// 落ちるアクションを実行中じゃなかったら
		if( !mIsStart ) {
			return;
		}

		// 発動するまでのインターバルを経過中だったら
		mStartInterval -= Time.deltaTime;
		// The countdown starts only after contact; it keeps falling below zero afterwards, which
		// changes nothing.
		if( mStartInterval > 0.0f ) {
			return;
		}

		// 発動中だったら処理しない
		if( mIsDrop ) {
			return;
		}

		// 落ちた判定に来ていたら発動中フラグをtrue
		if( mStartPos.y - mObject.transform.position.y >= mDropDistance ) {
			// With start y 5 and distance 2, pushing stops once y is 3 or lower, and every later
			// frame returns early.
			mIsDrop = true;
			return;
		}

		// インターバルも落ちきってなかったら前に進める＋回転させる
		mObject.rigidbody.AddForce( mMoveDir * mMoveSpeed );
		mObject.rigidbody.AddTorque( mRotPower );
	}

	// 当りはじめ
	void OnTriggerEnter( Collider _col ) {
		// A trigger hit counts when the other collider's parent is tagged TargetPack, a solid hit
		// when the colliding object itself is.
		if( _col.transform.parent != null && _col.transform.parent.tag == "TargetPack" ) {
			mIsStart = true;
			
			Debug.Log( "Action Start : " + this.gameObject.name );
		}
	}

	void OnCollisionEnter( Collision _col ) {
		if( _col.transform.tag == "TargetPack" ) {
			mIsStart = true;

			Debug.Log( "Action Start : " + this.gameObject.name + " ColObj : " + _col.gameObject.name );
		}
	}
}
