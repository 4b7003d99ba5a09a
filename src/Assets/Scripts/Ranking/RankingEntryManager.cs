/*
 * Shows a user name dialog that can be completed only once, checks the entered name and saves it.
 * OpenDialog loads the saved name, scales the dialog in and raises a touch guard, and Update
 * copies the input text into the displayed name each frame. OK rejects empty or space-only names
 * with a message; otherwise it saves the name, closes the dialog and sets a preference flag that
 * makes every later OpenDialog return at once. Closing shrinks the dialog, hides it after a delay,
 * then runs the stored callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RankingEntryManager : MonoBehaviour
{
	#region 定数.列挙型
	/// <summary>
	/// Preference key that is set to 1 only after a name has been saved; OpenDialog returns at once
	/// while it is 1.
	/// </summary>
	private const string PREF_NAME_CHANGE = "PREF_NAME_CHANGE";
    public delegate void CallBackMethod();

	public enum DIALOG_TYPE : int
	{
		USER_NAME = 0,
	};
	#endregion

	#region ローカル変数
	private DIALOG_TYPE mDialogType;
	private CallBackMethod mCallBack;
	#endregion

	#region インスペクタ設定変数
    [SerializeField, Header("ユーザー名")]
    private TextMesh mUserName;

    [SerializeField, Header("ユーザー名(入力先)")]
    private Text mUserNameInput;

    [SerializeField, Header("ユーザー名(インプット)")]
    private InputField mInputField;

	[SerializeField, Header("ユーザー情報設定ダイアログ")]
	private tk2dSlicedController mUserDataDialog;

	[SerializeField, Header("タッチガード")]
	private GameObject mTouchGuard;

	[SerializeField, Header("ダイアログ文章")]
	private TextMesh[] mDialogTextNameEdit;
	#endregion

	#region 参照変数
	private GameObject mDialog;
	#endregion

	#region 関数(キーワード順)
	/// <summary>
	/// 1フレーム遅らせてダイアログを閉じる
	/// </summary>
	private IEnumerator _CloseDialog()
	{
		yield return null;
		CloseDialog();
	}

	/// <summary>
	/// 更新
	/// </summary>
	private void Update()
	{
		if (mDialogType == DIALOG_TYPE.USER_NAME)
		{
            if (mUserName.text != mUserNameInput.text)
            {
                mUserName.text = mUserNameInput.text;
            }
		}
		else
		{
			return;
		}
	}

    #region OpenDialog
    public void OpenDialog(CallBackMethod _method, DIALOG_TYPE _type)
    {
        if (PlayerPrefs.GetInt(PREF_NAME_CHANGE, 0) == 1)
        {
            return;
        }

        mDialogType = _type;
        mCallBack = _method;

        if (_type == DIALOG_TYPE.USER_NAME)
        {
            mDialog = mUserDataDialog.gameObject;
            // All three fields start from the saved name, so the label, the input box and the
            // mirrored text agree before Update runs.
            mUserNameInput.text = mUserName.text = mInputField.text = GameSaveData.GetUserName();
        }

        mDialog.SetActive(true);

        // Starting at zero scale lets the following tween grow the dialog from nothing to full
        // size over 0.5 seconds.
        mDialog.transform.SetLocalScale(0, 0, 1);
        iTween.ScaleTo(mDialog, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0));

		Debug.Log("ダイアログ表示");
		// オープンダイアログ
		iTween.ScaleTo(mDialog, iTween.Hash(iTween.PARAM_LIST.X, 1, iTween.PARAM_LIST.Y, 1, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));

		mTouchGuard.SetActive(true);
	}
	#endregion

	/// <summary>
	/// OKボタン押下時
	/// </summary>
	private void ClickOkButton()
	{
		if (mDialogType == DIALOG_TYPE.USER_NAME)
		{
			// Validation reads the mirrored TextMesh, which Update keeps equal to the input text.
			if (mUserName.text.Length == 0)
			{
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("文字を入力" + System.Environment.NewLine + "してください");
			}
			// 空白文字しかないかチェック
			else if (IsCheckSpaceOnly(mUserName.text))
			{
				SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("空白文字以外を" + System.Environment.NewLine + "入力してください");
			}
			else
			{
				GameSaveData.SetUserName(mUserName.text);

				CloseDialog();

	            PlayerPrefs.SetInt(PREF_NAME_CHANGE, 1);
			}
		}
		else
		{
			mDialog.SetActive(false);
			mDialog = mUserDataDialog.gameObject;

			mDialogType = DIALOG_TYPE.USER_NAME;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
	}

	/// <summary>
	/// 空白文字しかないかチェック
	/// </summary>
	private bool IsCheckSpaceOnly(string _name)
	{
		// Returns false at the first character that is neither a half-width nor a full-width
		// space, so "a " gives false and two spaces give true; an empty string skips the loop and
		// gives true.
		for (int i = 0; i < _name.Length; i++)
		{
			if (_name[i].ToString() != " " && _name[i].ToString() != "　")
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// ダイアログを閉じる
	/// </summary>
	private void CloseDialog()
	{
		DialogContract();

		// DialogContract starts the 0.5 second shrink and DialogClose waits 0.6 seconds before
		// deactivating, so the animation finishes first.
		StartCoroutine(DialogClose());
	}

	/// <summary>
	/// ダイアログ閉の最初の処理
	/// </summary>
	public void DialogContract()
	{
		iTween.ScaleTo(mDialog, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
	}

	/// <summary>
	/// ダイアログを閉じて初期化
	/// </summary>
	public IEnumerator DialogClose()
	{
		yield return new WaitForSeconds(0.6f);

		Debug.Log("DialogClose");
		// オープンダイアログを閉じる
		mDialog.SetActive(false);

		iTween.ScaleTo(mDialog, iTween.Hash(iTween.PARAM_LIST.X, 0, iTween.PARAM_LIST.Y, 0, iTween.PARAM_LIST.TIME, 0));

		if (mDialogType == DIALOG_TYPE.USER_NAME)
		{
			mTouchGuard.SetActive(false);
		}

		// リクエストしていればメソッド実行
		if (mCallBack != null)
		{
			mCallBack();
		}
	}

	/// <summary>
	/// ユーザー情報設定ダイアログの表示確認
	/// </summary>
	public bool IsShow()
	{
		return mUserDataDialog.gameObject.activeSelf;
	}

	/// <summary>
	/// ユーザー名の返答
	/// </summary>
	public string GetUserName()
	{
		return mUserName.text;
	}

	/// <summary>
	/// ユーザー名が無効かどうか
	/// </summary>
	public bool IsNonEffectiveName(string _name, CallBackMethod _method, DIALOG_TYPE _type)
	{
		mDialogType = _type;
		mCallBack = _method;

		// On a rejected name the message dialog is told to send OpenDialog back here when
		// dismissed, which reopens the entry dialog with the type and callback stored above; true
		// tells the caller the name was rejected.
		if (_name.Length == 0)
		{
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("文字を入力" + System.Environment.NewLine + "してください", gameObject,"OpenDialog");
			return true;
		}

		// 空白文字しかないかチェック
		if (IsCheckSpaceOnly(_name))
		{
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("空白文字以外を" + System.Environment.NewLine + "入力してください", gameObject, "OpenDialog");
			return true;
		}

		return false;
	}

	/// <summary>
	/// オープンダイアログ(Tk2dDialogからコールバック)
	/// </summary>
	private void OpenDialog()
	{
		StartCoroutine(_OpenDialog());
	}

	/// <summary>
	/// ダイアログ待機中
	/// </summary>
	private IEnumerator _OpenDialog()
	{
		// Tk2dダイアログが開いている中
		while (SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog())
		{
			// Waits frame by frame until no message dialog is open, so the entry dialog does not
			// appear on top of it.
			yield return null;
		}

		OpenDialog(mCallBack, mDialogType);
	}
    #endregion
}
