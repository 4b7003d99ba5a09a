/*
 * Holds the ruler sprites; GetRulerSprite falls back to element 0 for any index out of range, so
 * -1 or the array length both return the first sprite.
 */
using UnityEngine;

/// <summary>
/// 定規のSprite
/// </summary>
public class RulerSpriteData : MonoBehaviour
{
    #region インスペクタ設定変数
    [SerializeField, Header("定規画像")]
	private Sprite[] rulerSprite;
	#endregion

	#region プロパティ
	public Sprite[] gsRulerSprite
	{
		get
		{
			return this.rulerSprite;
		}
		set
		{
			this.rulerSprite = value;
		}
	}
	#endregion

	#region パブリック関数
	/// <summary>
	/// 定規を取得
	/// </summary>
	/// <param name="_no"></param>
	/// <returns></returns>
	public Sprite GetRulerSprite(int _no)
	{
		if (_no < 0 || _no >= rulerSprite.Length)
		{
			_no = 0;
		}
		return rulerSprite[_no];
	}
	#endregion
}
