// Stand-in for the native dialog plug-in (DialogManager): the dialog is printed to standard output and stays open until the host answers it with Answer(bool).
using System;

public class DialogManager
{
	private static DialogManager sInstance;

	private string mYesLabel = "Yes";
	private string mNoLabel = "No";
	private Action<bool> mPending;

	public static DialogManager Instance
	{
		get
		{
			if (sInstance == null) sInstance = new DialogManager();
			return sInstance;
		}
	}

	// 開いているダイアログの文（無ければ null）
	public string OpenMessage { get; private set; }

	// ボタンの文字（_close は一つボタンのダイアログ用で、ここでは出さない）
	public void SetLabel(string _yes, string _no, string _close)
	{
		mYesLabel = _yes;
		mNoLabel = _no;
	}

	public void ShowSelectDialog(string _message, Action<bool> _callback)
	{
		OpenMessage = _message;
		mPending = _callback;
		Console.WriteLine("[DialogManager] " + _message + " [" + mYesLabel + " / " + mNoLabel + "]");
	}

	// 開いているダイアログに答える（true: はい）。開いていなければ false
	public bool Answer(bool _yes)
	{
		if (mPending == null) return false;
		Action<bool> callback = mPending;
		mPending = null;
		OpenMessage = null;
		callback(_yes);
		return true;
	}
}
