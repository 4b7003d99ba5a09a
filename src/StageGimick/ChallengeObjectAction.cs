/*
 * Pushes mObject toward mMoveAnchor once something tagged TargetPack touches this object, either
 * as the parent of a trigger collider or directly in a collision. After the start delay, it adds
 * force along the direction fixed in Start and a constant torque each frame. This continues until
 * the object sinks mDropDistance below its starting height.
 */
using UnityEngine;

public class ChallengeObjectAction : MonoBehaviour {

	[SerializeField,Label("消しゴムが落ちた判定になるYの距離")]
	private float mDropDistance = 2.0f;
	[SerializeField,Label("速度")]
	private float mMoveSpeed = 10.0f;
	[SerializeField,Label("動き始めるまでのインターバル")]
	private float mStartInterval = 2.0f;
	[SerializeField,Label("回転力")]
	private Vector3 mRotPower = new Vector3(0.0f,10.0f,0.0f);

	[SerializeField,Label("オブジェクト")]
	private GameObject mObject;
	[SerializeField,Label("向かう場所")]
	private GameObject mMoveAnchor;

	bool mIsDrop;
	private Vector3 mMoveDir;
	private bool mIsStart;

	private Vector3 mStartPos;

	void Start () {
		mStartPos = mObject.transform.position;
		mMoveDir = Vector3.Normalize(mMoveAnchor.transform.position - mObject.transform.position);
	}

	void Update () {
		if(mIsStart == false){
			return;
		}

		//ちょっと待つ
		mStartInterval -= Time.deltaTime;
		if (mStartInterval > 0) {
			return;
		}

		//落ちてたら動かさない
		if(mIsDrop){
			return;
		}
		//落ちたかどうか判定
		if((mStartPos.y - mObject.transform.position.y) >= mDropDistance){
			mIsDrop = true;
			return;
		}

		//力
		mObject.rigidbody.AddForce(mMoveDir * mMoveSpeed, ForceMode.Force);

		//回転
		mObject.rigidbody.AddTorque(mRotPower,ForceMode.Force);
	}

	void OnTriggerEnter(Collider _col){
		if(_col.transform.parent != null && _col.transform.parent.tag == "TargetPack"){
			mIsStart = true;
			Debug.Log("Action Start : " + base.gameObject.name);
		}
	}

	void OnCollisionEnter(Collision _col){
		if(_col.transform.tag == "TargetPack"){
			mIsStart = true;
			Debug.Log("Action Start : " + base.gameObject.name + " ColObj : " + _col.gameObject.name);
		}
	}
}
