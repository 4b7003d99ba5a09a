using UnityEngine;

public class RulerRotate : MonoBehaviour {
	[SerializeField, Label("回転の早さ")]
	private Vector3 rotSpeed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by rotSpeed degrees each frame, so the speed varies with frame rate.
		transform.Rotate (rotSpeed);
	}
}
