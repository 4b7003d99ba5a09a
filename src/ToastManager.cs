/*
 * Shows queued strings one at a time, fading text and a backdrop sprite in, holding, then fading
 * out; ShowToast queues a string and starts a fade-in only on an empty queue, while Update
 * advances the fade and drops the head once it has faded out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToastManager : SingletonCustom<ToastManager>
{
	public float                FADE_TIME;
	public float                FADE_ALPHA;
	public float                FADE_INTERVAL;
	public SpriteRenderer	    mBackFade;
	public TextMesh			    mToastText;

	private FADE_STATE	        mFadeState;
	private Color			    mColor;
	private List<string>	    mTextList;
	private float			    mFadeTime;
	private float			    mIntervalTime;


	private void Awake()
	{
		mTextList       = new List<string>();
		mColor          = mBackFade.color;
		mIntervalTime   = 0.0f;
	}

	private void Update()
	{
		mIntervalTime  -= Time.deltaTime;
		if (mTextList.Count <= 0 || mIntervalTime > 0.0f)
			return;

		mFadeTime += Time.deltaTime;
		switch (mFadeState)
		{
			case FADE_STATE.IN:
			mColor.a = (mFadeTime / FADE_TIME) * FADE_ALPHA;
			if (mFadeTime >= FADE_TIME)
			{
				mFadeTime		= 0.0f;
				mColor.a        = FADE_ALPHA;
				mFadeState		= FADE_STATE.OUT;
				// Update returns early until this hold counts down to zero.
				mIntervalTime	= FADE_INTERVAL;
			}
			break;
			case FADE_STATE.OUT:
			mColor.a = (1.0f - (mFadeTime / FADE_TIME)) * FADE_ALPHA;
			if (mFadeTime >= FADE_TIME)
			{
				mFadeTime	    = 0.0f;
				mColor.a	    = 0.0f;
				// The shown string stays at index 0 until it has faded out, so an empty list tells
				// ShowToast that nothing is showing.
				mTextList.RemoveAt(0);

				if (mTextList.Count > 0)
				{
					mFadeState			= FADE_STATE.IN;
				    mToastText.text	    = mTextList[0];
				}
			}
			break;
		}

		mBackFade.color = mColor;
		// The backdrop peaks at FADE_ALPHA while the text should reach full opacity: with
		// FADE_ALPHA 0.5, a backdrop alpha of 0.25 gives a text alpha of 0.5.
		mColor.a /= FADE_ALPHA;
		mToastText.color = mColor;
	}

	public void ShowToast(string _text)
	{
		if (mTextList.Count <= 0)
		{
			mToastText.text		= _text;
			mFadeState			= FADE_STATE.IN;
		}
		mTextList.Add(_text);
	}

	private enum FADE_STATE
	{
		IN,
		OUT,
	}
}
