/*
 * Relays a tk2d button press as a numbered message: Awake points the button's click at ClickPen
 * here, which plays the OK sound and forwards ClickPen to the object set by SetSendTarget.
 */
using UnityEngine;

public class PenFrameButton : MonoBehaviour
{
    #region ローカル変数
    private tk2dButtonController mButton;
    private GameObject mSendTarget;
	private int mButtonNo;

    /// <summary>
    /// 送り先設定
    /// </summary>
    public void SetSendTarget(GameObject _target)
    {
        mSendTarget = _target;
    }
	#endregion

    /// <summary>
    /// 起動時
    /// </summary>
    void Awake()
    {
        mButton = GetComponent<tk2dButtonController>();
        mButton.SetTarget(gameObject);
        mButton.SetMessageName("ClickPen");
    }

	/// <summary>
	/// 設定する番号を送る
	/// </summary>
	public void SetButtonNo(int _no)
	{
		mButtonNo = _no;
	}

    /// <summary>
    /// ペンボタン押下時
    /// </summary>
    public void ClickPen()
    {
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		Debug.Log("送り先：" + mSendTarget.name);
		// The receiver gets the stored number plus one, so SetButtonNo(0) sends 1.
		mSendTarget.SendMessage("ClickPen", mButtonNo + 1);
    }
}
