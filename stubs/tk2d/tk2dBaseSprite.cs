// Stand-in for 2D Toolkit: a sprite keeps the name of the sprite it shows, its colour and scale; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField]
	private string mSpriteName = "";
	[SerializeField]
	private Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField]
	private Vector3 mScale = new Vector3(1f, 1f, 1f);

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public Vector3 scale
	{
		get { return mScale; }
		set { mScale = value; }
	}

	// 表示中のスプライト（名前だけを持つ）
	public tk2dSpriteDefinition CurrentSprite
	{
		get { return new tk2dSpriteDefinition(mSpriteName); }
	}

	public void SetSprite(string _name)
	{
		mSpriteName = _name;
	}

	// 表示範囲（画像の大きさは持たないので、大きさ 1 のスプライトを scale 倍したもの）
	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, mScale);
	}
}

public class tk2dSpriteDefinition
{
	public string name;

	public tk2dSpriteDefinition(string _name)
	{
		name = _name;
	}
}
