/*
 * Writes the awarded points into mText in English or Japanese, chosen by Define.IsEnglishLanguage;
 * e.g. 100 gives "You got 100P!!" or "100Pゲット!!".
 */
using UnityEngine;

public class PointAddDialog : MonoBehaviour {
	
	/*---------------------- 変数宣言  ここから ----------------------*/
	[SerializeField]
	private TextMesh mText;
	/*---------------------- 変数宣言  ここまで ----------------------*/
	
	
	/*-------------------- public関数 ここから --------------------*/
	public void SetPoint( int _value )
	{
		if (Define.IsEnglishLanguage())
		{
			mText.text = "You got " + _value + "P!!";
		}
		else
		{
			mText.text = _value+"Pゲット!!";
		}
	}
	
	/*-------------------- public関数 ここまで --------------------*/

}
