using UnityEngine;

/// <summary>
/// 回転させるクラス
/// </summary>
public class Ruler_Rot : MonoBehaviour
{
	/// <summary>
	/// 回転スピード
	/// </summary>
	[Label("回転スピード"), SerializeField] private Vector3 ROT_SPEED;
	
	/// <summary>
	/// 回転開始までの時間
	/// </summary>
	[Label("開始の遅延"), SerializeField] private float START_DERAY;
	
	/// <summary>
	/// 経過時間
	/// </summary>
	private float mTime;
	
	/// <summary>
	/// 重心点
	/// </summary>
	private Vector3 mCenterOfMass = Vector3.zero;
	
	/// <summary>
	/// Start is called once on the frame when the script is enabled just before
	/// any of the Update methods is call the first time.
	/// </summary>
	void Start ()
	{
		// Fixes the center of mass at the local origin, so the body spins around its pivot.
		rigidbody.centerOfMass = mCenterOfMass = Vector3.zero;
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	void Update ()
	{
		mTime += Time.deltaTime;
		if (mTime >= START_DERAY) {
			// Overwritten every frame after the delay, so collisions change the spin only until
			// the next Update.
			rigidbody.angularVelocity = ROT_SPEED;
		}
	}
}
