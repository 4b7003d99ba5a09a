/*
 * Turns the object by rotSpeed degrees about each axis every frame.
 */
using UnityEngine;

public class ChallengeRotate : MonoBehaviour {

	[SerializeField,Label("回転の早さ")]
	private Vector3 rotSpeed;

	void Start () {
	
	}

	void Update () {
		transform.Rotate(rotSpeed);
	}
}
