/*
 * While enabled, pulses the object's x and y scale between scaleUpValue and scaleDownValue, each
 * leg taking time seconds linearly. Each tween's oncomplete starts the opposite one, and disabling
 * stops all tweens on the object.
 */
using UnityEngine;

public class ScalingScript : MonoBehaviour {

	[SerializeField] private float scaleUpValue = 1.0f;
	[SerializeField] private float scaleDownValue = 1.0f;
	[SerializeField] private float time = 1.0f;
	[SerializeField] private bool isStartScaleUp = true;

	void OnEnable () {
		// isStartScaleUp picks the first target, so false begins by shrinking.
		if(isStartScaleUp){
			OnCompleteCheckScaleUp();
		}else{
			OnCompleteCheckScaleDown();
		}
	}

	void OnDisable() {
		iTween.Stop (gameObject);
	}

	private void OnCompleteCheckScaleUp () {
		iTween.ScaleTo(gameObject, iTween.Hash("x", scaleUpValue, "y", scaleUpValue, "time", time, "easetype",
		                                              iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleDown", "oncompletetarget", gameObject));
	}

	private void OnCompleteCheckScaleDown () {
		iTween.ScaleTo(gameObject, iTween.Hash("x", scaleDownValue, "y", scaleDownValue, "time", time, "easetype",
		                                              iTween.EaseType.linear, "oncomplete", "OnCompleteCheckScaleUp", "oncompletetarget", gameObject));
	}
}
