/*
 * Captures the screen into a Texture2D, saves it as a PNG under Application.persistentDataPath and
 * returns the file path, and separately shows a saved PNG on a renderer inside a dialog.
 * ShowScreenShot(true) loads the file named by the latest SetTexturePath call, so that call has to
 * come first.
 */
using UnityEngine;
using System.IO;

//==============================
// スクリーンショット管理クラス
//==============================
public class ScreenShotManager : SingletonCustom<ScreenShotManager>
{
	public GameObject	mDialog;		// スクリーンショット表示ダイアログ（閉じるボタンは ClickScreenShotNoButton を送る）
	public Renderer		mScreenShot;	// スクリーンショットを貼る板

	private string		mTexturePath = string.Empty;
	private Texture2D	mTexture;		// 板に貼る画像（開くたびに読み直す）

	private void Awake()
	{
		mDialog.SetActive( false );
	}

	//---------------------------------
	// 画面を _texture に取り込み、PNG で保存してパスを返す
	//---------------------------------
	public string Shot( ref Texture2D _texture, string _name )
	{
		// The texture is reused only when its size matches the screen; a passed-in texture of
		// another size is destroyed and replaced, and the caller's variable receives the new one
		// through ref.
		if( _texture == null || _texture.width != Screen.width || _texture.height != Screen.height )
		{
			if( _texture != null )
			{
				Destroy( _texture );
			}
			_texture = new Texture2D( Screen.width, Screen.height, TextureFormat.ARGB32, false );
		}
		_texture.ReadPixels( new Rect( 0, 0, Screen.width, Screen.height ), 0, 0 );
		_texture.Apply();

		Directory.CreateDirectory( Application.persistentDataPath );
		string path = Path.Combine( Application.persistentDataPath, _name + ".png" );
		File.WriteAllBytes( path, _texture.EncodeToPNG() );
		return path;
	}

	public string Shot( string _name )
	{
		Texture2D texture = null;
		// Shoots into a temporary texture and destroys it, so only the file on disk remains.
		string path = Shot( ref texture, _name );
		Destroy( texture );
		return path;
	}

	//---------------------------------
	// 表示する画像のパス
	//---------------------------------
	public void SetTexturePath( string _path )
	{
		mTexturePath = _path;
	}

	//---------------------------------
	// 表示・非表示
	//---------------------------------
	public void ShowScreenShot( bool _flg )
	{
		if( _flg )
		{
			if( mTexture == null )
			{
				// The 2x2 size is only a starting size, because LoadImage resizes the texture to
				// the size of the PNG it decodes.
				mTexture = new Texture2D( 2, 2 );
			}
			mTexture.LoadImage( File.ReadAllBytes( mTexturePath ) );
			mScreenShot.material.mainTexture = mTexture;
			Debug.Log( "ScreenShot: " + mTexturePath );
		}
		mDialog.SetActive( _flg );
	}

	public bool IsDialogFlg()
	{
		return mDialog.activeSelf;
	}

	public void ClickScreenShotNoButton()
	{
		ShowScreenShot( false );

		// 撮る時に掛けたポーズを解く（メインではスクショの後に開くポーズメニューの再開で解く）
		if( !SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.MAIN ) )
		{
			StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
		}
	}
}
