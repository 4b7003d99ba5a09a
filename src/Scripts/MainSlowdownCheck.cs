/*
 * Reacts to pucks touching this collider. A "TargetPack" gets its velocity replaced: a tenth of
 * its X speed, with Y fixed at -1.5 and Z at 0.5. A "MyPack" halves Time.timeScale. When either
 * tag leaves, Time.timeScale goes back to 1.
 */
using UnityEngine;

public class MainSlowdownCheck : MonoBehaviour
{
	/*--------------- 変数宣言 ここから ---------------*/
	public ParticleSystem[] mStrikeEffect;
	/*--------------- 変数宣言 ここまで ---------------*/
	
	public void OnCollisionEnter( Collision _col )
	{
		//  あたったのが相手の箱だったら
		if ( _col.gameObject.tag == "TargetPack" )
		{
			//  移動ベクトル減らして重さ表現
			CalcManager.mCalcVector3.x = _col.gameObject.rigidbody.velocity.x*0.1f;
			// Example: an incoming X speed of 8 becomes 0.8, while Y and Z are overwritten rather
			// than scaled.
			CalcManager.mCalcVector3.y = -1.5f;
			CalcManager.mCalcVector3.z = 0.5f;
			
			//  マジックナンバー危うし
			_col.gameObject.rigidbody.velocity = CalcManager.mCalcVector3;
			
			Debug.Log( "Define.TAG_TARGET_PACK" );
			
		}
		else if ( _col.gameObject.tag == "MyPack" )
		{
			//  みんなの動きのスピードを落とす
			Time.timeScale = 0.5f;
			
			Debug.Log( "スロウううううううう" );
		}
	}
	
	/// <summary>
	/// Time.timeScale is global, so the slowdown affects everything until an exit restores it.
	/// </summary>
	public void OnCollisionExit( Collision _col )
	{
		//  スピードを元に戻す
		if ( _col.gameObject.tag == "TargetPack" ||
			 _col.gameObject.tag == "MyPack" )
		{
			//  速度を通常に戻す
			Time.timeScale = 1.0f;
			
		}
	}
}
