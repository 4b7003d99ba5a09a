/*
 * Drives one message bubble: it sets the text, stretches the background vertically by the line
 * count, swaps the icon texture and reveals the read mark, which Awake hides at start when it is
 * linked.
 */
using UnityEngine;

//メッセージの吹き出し（PhoneMessageManager・WordsManager が生成する）
public class PhoneMessageScript : MonoBehaviour
{
	//メッセージ本文
	[SerializeField]
	private TextMesh messageText;

	//吹き出しの背景（行数で縦に伸ばす）
	[SerializeField]
	private tk2dSpriteController backSprite;

	//女の子のアイコン（自分のメッセージには無い）
	[SerializeField]
	private tk2dSpriteController iconSprite;

	//『既読』の表示
	[SerializeField]
	private GameObject readText;

	void Awake()
	{
		if (readText != null)
		{
			readText.SetActive(false);
		}
	}

	public void ChangeText(string _text)
	{
		messageText.text = _text;
	}

	public void ScaleBack(int _line)
	{
		backSprite.ScaleY = _line;
	}

	//女の子ごとのアイコン（_drop：落とした時の顔）
	public void ChangeIcon(int _girl, bool _drop = false)
	{
		// For example, girl 2 with _drop set gives "icon_girl_2_drop", and without it
		// "icon_girl_2".
		iconSprite.TextureName = "icon_girl_" + _girl + (_drop ? "_drop" : string.Empty);
	}

	public void ShowReadText()
	{
		readText.SetActive(true);
	}
}
