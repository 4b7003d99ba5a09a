/*
 * Routes clicks from the attached tk2d button to ClickPuckFrame, which plays the OK sound and
 * passes this frame's number to the object given by SetSendTarget.
 */
using UnityEngine;

public class RulerFrameButton : MonoBehaviour {
	//ボタン用変数
	private tk2dButtonController mButton;

	private GameObject mSendTarget;

	//ボタンの番号
	private int mButtonNo;

	private void Awake() {
		mButton = GetComponent<tk2dButtonController> ();
		mButton.SetTarget (gameObject);
		mButton.SetMessageName ("ClickPuckFrame");
	}

	public void SetButtonNo(int _no){
		mButtonNo = _no;
	}

	public void SetSendTarget(GameObject _target){
		mSendTarget = _target;
	}

	public void ClickPuckFrame() {
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
		Debug.Log ("送り先は" + mSendTarget);
		// Sends the number plus one, and Scene_RulerSelect.ClickPuckFrame subtracts it again.
		// SetSendTarget must have run before the first click.
		mSendTarget.SendMessage ("ClickPuckFrame", mButtonNo + 1);
	}
}
