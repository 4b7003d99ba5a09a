/*
 * Reports this button's numeric index three parents up when clicked, and swaps or measures its
 * sprite.
 */
using UnityEngine;


public class Tk2dDialogButton : MonoBehaviour
{
	public tk2dSpriteController	mTexture;

	//--------------------------------------------------------------------------
	// ClickButton
	//--------------------------------------------------------------------------
	public void	ClickButton()
	{
		// The index is the object's name minus the base prefix, so names must end in an integer or
		// parsing throws.
		gameObject.transform.parent.parent.parent.gameObject.SendMessage( "ClickButton", int.Parse( this.gameObject.name.Replace( Tk2dDialogManager.BUTTON_BASE_NAME, string.Empty ) ) );
	}

	public void	SetButtonText(string _text)
	{
		// Other text leaves the texture unchanged.
		if( "はい" == _text )	mTexture.TextureName	= "btn_yes";
		else if( "いいえ" == _text )	mTexture.TextureName	= "btn_no";
	}
	public float	GetWidth()
	{	return mTexture.GetSize().x;	}

	public Vector3	GetSize()
	{	return mTexture.GetSize();	}
}
