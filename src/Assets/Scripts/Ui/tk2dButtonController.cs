/*
 * Adds to the sprite wrapper a tk2dButton from the same object, looked up on first use and cached,
 * through which callers set which object and message the button sends when pressed.
 */
using UnityEngine;

//==============================
// tk2dButton 操作クラス（ボタンの画像は tk2dSpriteController として扱う）
//==============================
public class tk2dButtonController : tk2dSpriteController
{
	private tk2dButton	mButton;

	public tk2dButton Button
	{
		get {
			if( mButton == null ){
				mButton = GetComponent<tk2dButton>();
			}
			return mButton;
		}
	}

	//---------------------------------
	// 押された時の送り先
	//---------------------------------
	public void SetTarget( GameObject _target )
	{
		Button.targetObject = _target;
	}

	public void SetMessageName( string _message )
	{
		Button.messageName = _message;
	}
}
