/*
 * Zeroes the rigidbody's center of mass on Start, then after START_DERAY seconds sets its angular
 * velocity to ROT_SPEED every frame.
 */
using UnityEngine;

public class Challenge_Rot : MonoBehaviour {
	[SerializeField,Label("回転スピード")]
	private Vector3 ROT_SPEED;

	[SerializeField,Label("開始の遅延")]
	private float START_DERAY;

	private float mTime;
	private Vector3 mCenterOfMass;
	void Start() {
		//重心をリセットしておく
		rigidbody.centerOfMass = mCenterOfMass = Vector3.zero;
	}

	// Update is called once per frame
	void Update () {
		mTime += Time.deltaTime;
		if (mTime >= START_DERAY) {
			rigidbody.angularVelocity = ROT_SPEED;
		}
	}
}
