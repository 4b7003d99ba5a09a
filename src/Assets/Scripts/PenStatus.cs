/*
 * Unity component that holds two public floats, strong and speed, shown in the Inspector.
 */
using UnityEngine;



public class PenStatus : MonoBehaviour {
	public float strong;
	public float speed;

	public PenStatus() {

	}
}
