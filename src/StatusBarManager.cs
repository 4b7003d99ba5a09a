/*
 * Fades status bars in one after another. SetStatusBar shows the first _num bars, hides the rest
 * and zeroes every alpha. StateBarAnimation then ramps each bar to full over ANIMATION_TIME, shown
 * or hidden, until the array ends.
 */
using UnityEngine;

public class StatusBarManager : StateBaseClass
{

	public tk2dSpriteController[] mStatusBar;
	//アニメーション時間
	public float ANIMATION_TIME;
	//アニメーションが動いているステータスはどれか
	private int mAnimationNo;

	public override void Init ()
	{

	}

	//StatusBarの表示数を設定
	public void SetStatusBar (int _num)
	{
		for (int i = 0; i<mStatusBar.Length; i++) {
			if (i < _num) {
				mStatusBar [i].gameObject.SetActive (true);
			} else {
				mStatusBar [i].gameObject.SetActive (false);
			}
			mStatusBar [i].ColorA = 0.0f;
		}
		mAnimationNo = 0;
		SetState (StateBarAnimation);
	}

	public void StateBarAnimation ()
	{
		// Example: with ANIMATION_TIME 0.5 and mStateTime 0.25, alpha is 0.5.
		mStatusBar [mAnimationNo].ColorA = mStateTime / ANIMATION_TIME;
		if (mStateTime >= ANIMATION_TIME) {
			mStatusBar [mAnimationNo].ColorA = 1.0f;
			mAnimationNo++;
			if (mAnimationNo >= mStatusBar.Length) {
				SetState (null);
			}
			mStateTime = 0;
		}
	}
}
