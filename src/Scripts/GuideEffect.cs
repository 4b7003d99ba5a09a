/*
 * Fades a guide marker out on its first collision. The first OnCollisionEnter sets mHitFlg and
 * starts an iTween color tween to transparent white lasting FADE_TIME. It also starts a coroutine
 * that deactivates the object once that same time has passed. Later collisions do nothing because
 * mHitFlg is never cleared.
 */
using UnityEngine;
using System.Collections;

public class GuideEffect : MonoBehaviour {

	/*------------------- 変数宣言 ここから -------------------*/
	private bool mHitFlg;                   // 衝突フラグ
    private Color mColor;                   // カラー管理用
    
    private float FADE_TIME = 0.5f;		//	フェード時間
	/*------------------- 変数宣言 ここまで -------------------*/

	/*------------------- Unity標準組込み関数 ここから -------------------*/
	// Use this for initialization
    void Awake()
    {
        // This is the fade target; alpha 0 leaves the marker invisible at the end of the tween.
        mColor.a = 0.0f;
        mColor.r = 1.0f;
        mColor.g = 1.0f;
        mColor.b = 1.0f;
    }
    

    // Update is called once per frame
    void Update()
    {

    }

    /*------------------- Unity標準組込み関数 ここから -------------------*/
	private void OnCollisionEnter( Collision collider )
	{
		Debug.Log("Guide Effect > OnCollisionEnter");
		
		if ( !mHitFlg )
		{
			mHitFlg = true;
			iTween.ColorTo( gameObject, iTween.Hash( iTween.PARAM_LIST.COLOR, mColor,
                                                     iTween.PARAM_LIST.TIME, FADE_TIME,
                                                     iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
                                                   )
            );
            
            // Waiting the same FADE_TIME makes deactivation coincide with the end of the fade.
            StartCoroutine( DisableGuideEffect( FADE_TIME ) );
		}
		
	}
	
	/*------------------- 標準的ではない組込み定義関数 ここから -------------------*/
	IEnumerator DisableGuideEffect( float _waitTime = 0.0f )
    {
        yield return new WaitForSeconds( _waitTime );
        // The object is deactivated rather than destroyed, and if it is re-enabled mHitFlg is
        // still true, so it will not fade again.
        gameObject.SetActive(false);
    }
}
