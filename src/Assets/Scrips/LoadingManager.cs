/*
 * Runs a screen fade as a chain of StateBaseClass states. STATE_FADE starts a fade-out that ramps
 * the sprite's alpha from 0 to 1 over FADE_TIME, and may then destroy and reload the scene. It
 * next waits mLoadingFrame updates, fades back to 0, and clears the game pause. Each fade step is
 * set as pause-through, so the fade keeps running while the game is paused.
 */
using UnityEngine;

//==============================
// 画面切り替えのフェード管理クラス
//==============================
public class LoadingManager : StateBaseClass
{
	public enum FADE_TYPE {
		OUT,
	}

	private const float FADE_TIME = 0.3f;		// フェードにかかる時間

	public tk2dSpriteController	mFadeSprite;	// フェード用スプライト
	private bool				mFadeFlg;		// フェード中か
	private bool				mSceneChangeFlg;// シーンを切り替えるか
	private int					mLoadingFrame;	// 新しいシーンを出すまでのロードフレーム数

	//---------------------------------
	// フェード開始（暗転中にシーンを切り替え、ロード後に明転してポーズを解除）
	//---------------------------------
	public void STATE_FADE( FADE_TYPE _type, bool _sceneChange, int _loadingFrame ) {
		mFadeFlg = true;
		mSceneChangeFlg = _sceneChange;
		mLoadingFrame = _loadingFrame;
		SetState( StateFadeOutInit, StateFadeOut, true );
	}

	public bool GetFadeFlg() {
		return mFadeFlg;
	}

	private void SetFadeAlpha( float _alpha ) {
		// Without a sprite the timing and scene change still run; only the visual is skipped.
		if( mFadeSprite != null ){
			mFadeSprite.ColorA = _alpha;
		}
	}

	private void StateFadeOutInit() {
		if( mFadeSprite != null ){
			mFadeSprite.gameObject.SetActive( true );
		}
		SetFadeAlpha( 0.0f );
	}

	// 暗転
	private void StateFadeOut() {
		if( mStateTime < FADE_TIME ){
			// Alpha is elapsed time over FADE_TIME, so 0.15 s in gives 0.15 / 0.3 = 0.5.
			SetFadeAlpha( mStateTime / FADE_TIME );
			return;
		}
		SetFadeAlpha( 1.0f );
		if( mSceneChangeFlg ){
			SingletonCustom<SceneManager>.Instance.DestroyScene();
			SingletonCustom<SceneManager>.Instance.LoadScene();
		}
		SetState( StateLoading, true );
	}

	// ロード待ち
	private void StateLoading() {
		// The counter drops by one per update; with _loadingFrame 2, the fade-in is set on the
		// third update.
		if( mLoadingFrame > 0 ){
			mLoadingFrame--;
			return;
		}
		// SetState resets mStateTime to 0, so the fade-in timer starts from zero however long
		// loading took.
		SetState( StateFadeIn, true );
	}

	// 明転
	private void StateFadeIn() {
		if( mStateTime < FADE_TIME ){
			SetFadeAlpha( 1.0f - mStateTime / FADE_TIME );
			return;
		}
		SetFadeAlpha( 0.0f );
		if( mFadeSprite != null ){
			mFadeSprite.gameObject.SetActive( false );
		}
		mFadeFlg = false;
		// The pause is released only here, after the screen is fully clear.
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
		SetState( null );
	}
}
