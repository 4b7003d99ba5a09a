/*
 * Scrolls a UI Text to the left like a marquee when the text is wider than its rect. Scrolling
 * starts after an initial delay, and the text jumps back to the right edge once it has moved its
 * full width. Changing the text or re-enabling the object resets both the position and the delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class NativeAdTextScroll : MonoBehaviour
{
	[Header("タイトルテキスト")] [SerializeField] private Text		mText;
	[Header("スクロール速度")]   [SerializeField] private float		SCROLL_SPEED;

	[Header("初期遅延時間")] [SerializeField] private float		START_INTERVAL;

	private float mTextLength;
	private float mPosXDef;

	private float mStartInterval;

	private string mShowText;

	void Awake()
	{
		// The starting x is captured once, and every reset returns to it. The y position is always
		// forced to 0.
		mPosXDef = mText.rectTransform.localPosition.x;
	}

	void OnEnable()
	{
		//初期設定
		mStartInterval = START_INTERVAL;

		mShowText = mText.text;

		mText.rectTransform.localPosition = new Vector3( mPosXDef, 0, mText.rectTransform.localPosition.z );
	}

	void Update ()
	{
		if( mShowText != mText.text )
		{
			//初期化
			mStartInterval = START_INTERVAL;
			mShowText = mText.text;
			mText.rectTransform.localPosition = new Vector3( mPosXDef, 0, mText.rectTransform.localPosition.z );
			// The frame in which the text changes is spent on resetting only, so the width check
			// uses the new text from the next frame on.
			return;
		}

		//テキストがオブジェクトに収まっている場合は何もしない
		if( mText.preferredWidth < mText.rectTransform.rect.width )
		{
			return;
		}

		//初期遅延時間
		if( mStartInterval >= 0 )
		{
			mStartInterval -= Time.deltaTime;
			return;
		}
			
		mText.rectTransform.Translate( -SCROLL_SPEED * Time.deltaTime, 0, 0 );


		if( ( mText.rectTransform.localPosition.x - mPosXDef ) <= -mText.preferredWidth )
		{
			// Example: with a preferred width of 300, once the text has moved 300 units left of
			// its start it jumps to a local x equal to the rect width, just past the right edge,
			// and scrolls in again.
			mText.rectTransform.localPosition = new Vector3( mText.rectTransform.rect.width, 0, mText.rectTransform.localPosition.z );
		}
	}
		
}
