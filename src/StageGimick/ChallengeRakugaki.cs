/*
 * Gives the object a random extra yaw between -10 and 10 degrees on Start unless isRockRotate is
 * set. The offset is added to its current angles, so the placed rotation is kept.
 */
using UnityEngine;

public class ChallengeRakugaki : MonoBehaviour {
	[SerializeField,Label("角度をロックするか")]
	private bool isRockRotate;

	[SerializeField,Label("画像の大きさ")]
	private ScaleType scaleType = ScaleType.SMALL;
	public enum ScaleType{
		SPECIAL = 0,
		BIG,
		MIDIAM,
		SMALL,
	}
	[SerializeField,Label("画像をロックするか")]
	private bool isRockSprite = true;

	private const float ROTATE_RAN = 10;

	void Start () {
		if(isRockRotate){
			return;
		}
		float rot = Random.Range(-ROTATE_RAN,ROTATE_RAN);
		transform.rotation = Quaternion.Euler(transform.eulerAngles + new Vector3(0,rot,0));
	}

	void Update () {
	
	}
}
