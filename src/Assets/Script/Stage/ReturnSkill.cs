using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component does nothing.
/// </summary>
public class ReturnSkill : MonoBehaviour {
	
	void Start() {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
