using UnityEngine;

public class RakugakiScript : MonoBehaviour
{
	private const float ROTATE_RAN = 10f;
	/// <summary>
	/// 画像の大きさ列挙.
	/// </summary>
	public enum ScaleType {
		SPECIAL,
		BIG,
		MIDIAM,
		SMALL,
	}

	/// <summary>
	/// The is rock rotate.
	/// </summary>
	[SerializeField][Label("角度をロックするか")]
	private bool isRockRotate = false;

	/// <summary>
	/// The scale.
	/// </summary>
	[SerializeField][Label("画像の大きさ")]
	ScaleType scaleType = ScaleType.SMALL;

	/// <summary>
	/// The is rock sprite.
	/// </summary>
	[SerializeField][Label("画像をロックするか")]
	private bool isRockSprite = true;
	void Start()
	{
		if (isRockRotate) {
			return;
		}
		// Unless the angle is locked, this adds a random yaw between -10 and 10 degrees on top of
		// the placed rotation.
		var angle = Random.Range(-ROTATE_RAN, ROTATE_RAN);
		 transform.rotation =  Quaternion.Euler (transform.eulerAngles + new Vector3(0f, angle, 0f));
	}
	
	void Update ()
	{
	
	}
}
