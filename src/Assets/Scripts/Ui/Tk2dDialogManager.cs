/*
 * Shows one window with a message and a centred row of buttons, each of which sends a stored
 * message to a stored target when pressed. OpenDialog stores the target and method arrays, places
 * and sizes the window, and reuses button objects made by earlier opens, creating more only when
 * more labels arrive and disabling the surplus. The window stays inactive until OpenDialog and is
 * switched off in ClickButton before the target is told.
 */
using UnityEngine;
using System.Collections.Generic;

//==============================
// tk2dダイアログ管理クラス
// 階層：このオブジェクト / mWindow / mButtonAnchor / ボタン（BUTTON_BASE_NAME + 番号）
// ボタンの Tk2dDialogButton が ClickButton(番号) をこのオブジェクトへ送る
//==============================
public class Tk2dDialogManager : SingletonCustom<Tk2dDialogManager>
{
	public static string BUTTON_BASE_NAME = "DialogButton_";

	private const string BUTTON_DEF_TEXTURE = "btn_ok";	// はい・いいえ以外のボタン画像
	private const string BUTTON_DEF_LABEL = "OK";

	public GameObject		mWindow;			// ウィンドウ（開いている間だけ有効）
	public Transform		mWindowBack;		// ウィンドウの背景（幅・高さの指定で伸縮）
	public Vector2			WINDOW_SIZE = new Vector2( 600f, 400f );	// 背景の既定の大きさ
	public TextMesh			mMessage;			// メッセージ
	public Transform		mButtonAnchor;		// ボタンの親
	public Tk2dDialogButton	mButtonPrefab;		// ボタンのプレハブ
	public float			BUTTON_SPACE = 40f;	// ボタンの間隔

	private List<Tk2dDialogButton>	mButtonList = new List<Tk2dDialogButton>();
	private GameObject[]	mTarget;
	private string[]		mMethod;
	private Vector3			mBackDefScale;

	private void Awake()
	{
		mBackDefScale = mWindowBack.localScale;
		mWindow.SetActive( false );
	}

	//---------------------------------
	// ボタン１つ（押すと _target へ _method を送る。_target が null なら閉じるだけ）
	// 位置・幅・高さは負の値で既定（最後の bool は呼び出し側がみな false）
	//---------------------------------
	public void OpenDialog( string _message, GameObject _target = null, string _method = "", float _posX = -1f, float _posY = 0f, float _width = -1f, float _height = -1f, bool _isVertical = false )
	{
		OpenDialog( _message, new GameObject[] { _target }, new string[] { _method }, new string[] { BUTTON_DEF_LABEL }, _posX, _posY, _width, _height, _isVertical );
	}

	//---------------------------------
	// ボタン複数（_labels の数だけ並べる）
	//---------------------------------
	public void OpenDialog( string _message, GameObject[] _targets, string[] _methods, string[] _labels, float _posX = -1f, float _posY = 0f, float _width = -1f, float _height = -1f, bool _isVertical = false )
	{
		mTarget = _targets;
		mMethod = _methods;
		mMessage.text = _message;

		mWindow.SetActive( true );
		// Negative X or Y falls back to 0; width and height scale the background against
		// WINDOW_SIZE, e.g. width 300 with WINDOW_SIZE.x 600 halves its default X scale.
		mWindow.transform.localPosition = new Vector3( _posX < 0f ? 0f : _posX, _posY < 0f ? 0f : _posY, mWindow.transform.localPosition.z );
		mWindowBack.localScale = new Vector3(
			_width < 0f ? mBackDefScale.x : mBackDefScale.x * _width / WINDOW_SIZE.x,
			_height < 0f ? mBackDefScale.y : mBackDefScale.y * _height / WINDOW_SIZE.y,
			mBackDefScale.z );

		// ボタンを中央揃えで並べる
		string log = "Dialog: " + _message;
		for( int i = 0; i < mButtonList.Count || i < _labels.Length; i++ )
		{
			// Buttons are only ever appended, so index i matches both the label index and the
			// number in the button's name.
			if( i == mButtonList.Count )
			{
				Tk2dDialogButton button = (Tk2dDialogButton)Instantiate( mButtonPrefab );
				button.name = BUTTON_BASE_NAME + i;
				button.transform.parent = mButtonAnchor;
				mButtonList.Add( button );
			}
			mButtonList[i].gameObject.SetActive( i < _labels.Length );
			if( i >= _labels.Length )
			{
				continue;
			}

			mButtonList[i].mTexture.TextureName = BUTTON_DEF_TEXTURE;
			mButtonList[i].SetButtonText( _labels[i] );
			// Centres the row on the anchor: with 3 labels, i - 1 gives offsets -1, 0 and 1 times
			// (button width + BUTTON_SPACE).
			mButtonList[i].transform.localPosition = new Vector3( ( i - ( _labels.Length - 1 ) / 2f ) * ( mButtonList[i].GetWidth() + BUTTON_SPACE ), 0f, 0f );
			log += " [" + i + ":" + _labels[i] + "]";
		}
		Debug.Log( log );
	}

	public bool IsOpenDialog()
	{
		return mWindow.activeSelf;
	}

	//---------------------------------
	// ボタンが押された（Tk2dDialogButton から）：閉じてから送り先へ通知
	//---------------------------------
	private void ClickButton( int _no )
	{
		// A click that arrives after the window has closed is ignored.
		if( !IsOpenDialog() )
		{
			return;
		}

		mWindow.SetActive( false );
		// Closing before SendMessage lets the handler open a new dialog that then stays open; _no
		// must be below the length of the arrays from the latest OpenDialog.
		if( mTarget[_no] != null && !string.IsNullOrEmpty( mMethod[_no] ) )
		{
			mTarget[_no].SendMessage( mMethod[_no] );
		}
	}
}
