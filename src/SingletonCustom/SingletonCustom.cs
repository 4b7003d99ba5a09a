/*
 * Instance finds a scene object of type T on first use and caches it; while none exists, each
 * access searches again and returns null.
 */
using UnityEngine;

//==============================
// シングルトン基底クラス
//==============================
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	//---------------------------------
	// インスタンス（未取得ならシーンから探す）
	//---------------------------------
	public static T Instance
	{
		get {
			if( mInstance == null ){
				mInstance = (T)FindObjectOfType( typeof(T) );
			}
			return mInstance;
		}
	}
}
