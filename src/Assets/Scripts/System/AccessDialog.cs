/*
 * Adds a move by shiftOffset to the inherited dialog, and Hide calls the base hide and then puts
 * the object back at the local position saved in Awake.
 */
using UnityEngine;

//	通信中表示（TestDialog の回転する丸に、位置ずらしを足したもの）
public class AccessDialog : TestDialog {

	//	ずらした時の移動量
	[SerializeField]
	private Vector3 shiftOffset = new Vector3( 0f, -200f, 0f );

	private Vector3 defPosition;

	void Awake ()
	{
		defPosition = transform.localPosition;
	}

	//	位置をずらす（次の非表示で戻る）
	public void Shift()
	{
		transform.localPosition = defPosition + shiftOffset;
	}

	//	非表示（位置も戻す）
	public new void Hide()
	{
		base.Hide();
		transform.localPosition = defPosition;
	}
}
