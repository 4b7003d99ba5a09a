/*
 * Wraps a particle effect that shows a digit: SetNumber swaps in mNumberMaterial[_num], SetDelay
 * sets its start delay, and Play starts it.
 */
using UnityEngine;

public class NumberExpandEffect : MonoBehaviour {
	/*仮----------------*/
	public ParticleSystem mEffect;
	/*---------------*/
	
	public Material[] mNumberMaterial;
	
	public void Play()
	{
		//	エフェクト再生
		mEffect.Play();
	}
	
	public void SetDelay( float _delay )
	{
		//	エフェクト再生待機時間設定
		mEffect.startDelay = _delay;
	}
	
	public void SetNumber( int _num )
	{
		//	エフェクトに使用するテクスチャ設定
		mEffect.renderer.material = mNumberMaterial[_num];
	}
}
