/*
 * Wraps the tk2dBaseSprite on the same GameObject, looked up on first use and cached, with setters
 * for the sprite name, colour, single colour channels and scale, plus the rendered bounds size.
 */
using UnityEngine;

//==============================
// tk2dSprite 操作クラス（同じオブジェクトのスプライトを扱う）
//==============================
public class tk2dSpriteController : MonoBehaviour
{
	private tk2dBaseSprite	mSprite;

	protected tk2dBaseSprite Sprite
	{
		get {
			if( mSprite == null ){
				mSprite = GetComponent<tk2dBaseSprite>();
			}
			return mSprite;
		}
	}

	//---------------------------------
	// 表示するスプライト名
	//---------------------------------
	public string TextureName
	{
		set { Sprite.SetSprite( value ); }
	}

	//---------------------------------
	// 色
	//---------------------------------
	public Color SpriteColor
	{
		get { return Sprite.color; }
		set { Sprite.color = value; }
	}

	public float ColorA
	{
		// Color is a struct, so each channel setter reads the colour, changes one channel and
		// writes the whole value back; assigning Sprite.color.a directly would not compile.
		set { Color color = Sprite.color; color.a = value; Sprite.color = color; }
	}

	public float ColorR
	{
		set { Color color = Sprite.color; color.r = value; Sprite.color = color; }
	}

	public float ColorG
	{
		set { Color color = Sprite.color; color.g = value; Sprite.color = color; }
	}

	public float ColorB
	{
		set { Color color = Sprite.color; color.b = value; Sprite.color = color; }
	}

	//---------------------------------
	// スプライトのスケール
	//---------------------------------
	public float ScaleY
	{
		set { Vector3 scale = Sprite.scale; scale.y = value; Sprite.scale = scale; }
	}

	public void SetScale( float _x, float _y )
	{
		// Keeps the sprite's current Z scale.
		Sprite.scale = new Vector3( _x, _y, Sprite.scale.z );
	}

	//---------------------------------
	// 表示サイズ
	//---------------------------------
	public Vector3 GetSize()
	{
		return Sprite.GetBounds().size;
	}
}
