/*
 * Holds a set of objects in place and drops them once a TargetPack object touches this one. Start
 * gives each object a Rigidbody if it lacks one and makes it kinematic without gravity. After
 * contact and the start interval, Update makes them all dynamic with gravity so physics takes
 * over.
 */
using UnityEngine;

public class ObjectFall : MonoBehaviour {

	// 落とす
	[ SerializeField ]
	[ LabelAttribute( "落とすオブジェクト" ) ]
	private GameObject[] mObject;

	// 発動中かどうか
	private bool mIsFall = false;

	// もう動いている途中だったら動かさない
	private bool mIsStart = false;

	// 発動するまでのインターバル
	[ SerializeField ]
	[ LabelAttribute( "落ち始めるまでのインターバル" ) ]
	private float mStartInterval = 2.0f;

	// Use this for initialization
	void Start () {
		for( int i = 0; i < mObject.Length; i++ ) {
			if( !mObject[ i ].GetComponent<Rigidbody>() ) {
				mObject[ i ].AddComponent<Rigidbody>();
			}

			mObject[ i ].rigidbody.useGravity = false;
			mObject[ i ].rigidbody.isKinematic = true;
		}
	}
	
	void Update () {

		// 落ちるアクションを実行中じゃなかったら
		if( !mIsStart ) {
			return;
		}
		
		// 発動するまでのインターバルを経過中だったら
		mStartInterval -= Time.deltaTime;
		if( mStartInterval > 0.0f ) {
			return;
		}
		
		// 発動中だったら処理しない
		if( mIsFall ) {
			return;
		}

		// 消しゴムの重力をオンにする
		for( int i = 0; i < mObject.Length; i++ ) {
			// This runs every frame after the interval, setting the same values again.
			mObject[ i ].rigidbody.isKinematic = false;
			mObject[ i ].rigidbody.useGravity = true;
		}
	}
	
	// 当りはじめ
	void OnTriggerEnter( Collider _col ) {
		if( _col.transform.parent != null && _col.transform.parent.tag == "TargetPack" ) {
			mIsStart = true;
			
			Debug.Log( "Action Start : " + this.gameObject.name );
		}
	}

	void OnCollisionEnter( Collision _col ) {
		if( _col.transform.tag == "TargetPack" ) {
			mIsStart = true;
			
			Debug.Log( "Action Start : " + this.gameObject.name );
		}
	}
}
