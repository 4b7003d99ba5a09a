/*
 * Drives a native-ad screen that shows a loading gauge filling up, then reveals a pulsing start
 * button. Show resets the gauge and the loading texts. LoadStart starts the timer, and Update
 * fills the gauge over a random duration, optionally shaped by a curve, until the time is up. The
 * start button's callback runs only once that button is visible. Ad clicks go either to an action
 * supplied by the caller after a short delay, or to a store page chosen by house-ad number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;

public class NativeAdManager : MonoBehaviour 
{
    /// <summary>
    /// This flag is shared by all instances, and ClickStart clears it.
    /// </summary>
    public static bool mIsReservation;

	[Header("タイトル")]public Text	mAdTitle;
	[Header("説明")]public Text	mAdDescription;
	[Header("画像")]public RawImage	mAdTex;

	private float LOAD_TIME;

	//ロード時間
	private float mLoadTime;
	//ロード完了フラグ
	private bool mIsLoad;


	//スタートボタンのコールバック
	System.Action mCallBack;

	[Header("ゲージ画像")] [SerializeField] public Image mGauge;

	[Header("広告ボタン")] public Image mAdButton;

	[Header("スタートボタン")] [SerializeField] private Image mStartButton;

	[Header("ロードテキスト(読込中)")] [SerializeField] private Image LoadingText_Now;
	[Header("ロードテキスト(読込完了)")] [SerializeField] private Image LoadingText_End;

	int mHouseAdNo;

	System.Action mAdClickEvent;

    AnimationCurve Anime;

    [SerializeField]
    List<AnimationCurve> AnimetionCarve = new List<AnimationCurve>();

    void Awake()
	{

        // The float overload of Random.Range includes both ends, so a load lasts between 3.0 and
        // 5.0 seconds.
        LOAD_TIME = UnityEngine.Random.Range(3.0f,5.0f);


        if (AnimetionCarve.Count>0)
        {
            // The int overload excludes its maximum, so any curve in the list can be picked. The
            // choice is made once in Awake and reused for every load.
            Anime = AnimetionCarve[UnityEngine.Random.Range(0, AnimetionCarve.Count)];
        }


    }

	void Update()
	{
		if( mIsLoad )
		{
			mLoadTime += Time.deltaTime;

			// Example: with LOAD_TIME 4, the gauge tracks mLoadTime/4 until 4 seconds have passed,
			// then this branch clamps the time and ends the load.
			if( LOAD_TIME <= mLoadTime )
			{
				//ロード終了
				mLoadTime = LOAD_TIME;
				mIsLoad = false;

                //スタートボタン表示
                if (mStartButton != null)
                {
                    mStartButton.gameObject.SetActive(true);
                    // Pulses the button between its current scale and 2 in each axis, 0.8 seconds
                    // per direction, looping until something stops it.
                    iTween.ScaleTo(mStartButton.gameObject, iTween.Hash(
                            iTween.PARAM_LIST.X, 2f,
                            iTween.PARAM_LIST.Y, 2f,
                            iTween.PARAM_LIST.TIME, 0.8f,
                            iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.linear,
                            iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong
                        ));
                }

                if (LoadingText_Now != null)
				{
					LoadingText_Now.gameObject.SetActive(false);
				}

				if( LoadingText_End != null )
				{
					LoadingText_End.gameObject.SetActive(true);
				}

                // Picks the duration for the next load now. The old value is not needed again,
                // because mLoadTime is reset in LoadStart.
                LOAD_TIME = UnityEngine.Random.Range(3.0f, 5.0f);

                Debug.Log("ロード完了");

				if( mGauge != null )
				{
					mGauge.fillAmount = 1;
				}
            }
			else
			{
                //常にゲージの量を更新
                if (mGauge != null)
                {
                    // Example: 2 seconds into a 4-second load gives a fill of 0.5, or the curve's
                    // value at 0.5 when a curve was picked.
                    mGauge.fillAmount = Anime != null ? Anime.Evaluate(mLoadTime / LOAD_TIME) : mLoadTime / LOAD_TIME;
                }
            }
        }
	}

	//ロード開始
	public void LoadStart( Action _callBack = null )
	{
		// LoadStart does not reset the gauge itself. Update overwrites the fill on the next frame,
		// and Show sets it to 0.
		mCallBack = _callBack;
		mLoadTime = 0;
		mIsLoad = true;
	}

	public void Show( bool _flg = true )
	{
		//ロードを始めのもどす
		if( mGauge != null )
		{
			// Show(false) also zeroes the gauge before deactivating the object. While the object
			// is inactive, Update does not run, so any load in progress pauses.
			mGauge.fillAmount = 0;
		}

		if( _flg )
		{
			//スタートボタンUI表示する前に非表示にしておく
			if( mStartButton != null && mStartButton.gameObject.activeSelf )
			{
				mStartButton.gameObject.SetActive(false);
			}

			if( LoadingText_End != null )
			{
				LoadingText_End.gameObject.SetActive(false);
			}

			//ロード中テキスト表示
			if( LoadingText_Now != null )
			{
				LoadingText_Now.gameObject.SetActive(true);
			}

		}


		// Callers should call Show(true) before LoadStart so the loading text and the hidden start
		// button are in their initial state.
		gameObject.SetActive( _flg );
	}

	//スタートボタンが押された時のイベント
	public void ClickStart()
	{
		//非表示の場合は処理しない
		if( !mStartButton.gameObject.activeSelf )
		{
			// Clicks are ignored until Update has activated the start button at the end of
			// loading.
			return;
		}

		Debug.Log("広告非表示");

        mIsReservation = false;

		if( mCallBack != null )
		{
			mCallBack();
		}
	}

	// クリック時に直に遷移しないように
	public void ClickCheck()
	{
		StartCoroutine( _ClickCheck() );
	}

	IEnumerator _ClickCheck()
	{
		// The 0.4-second wait runs as a coroutine on this object, so deactivating the object
		// during the wait cancels the click.
		yield return new WaitForSeconds( 0.4f );

		if( mAdClickEvent != null )
		{
			mAdClickEvent();
		}
	}

	//広告のクリックイベント設定
	public void SetAdClickEvent( System.Action _event )
	{
		mAdClickEvent = _event;

		if( mAdTex != null && mAdTex.GetComponent<Button>() != null )
		{
			// RemoveAllListeners clears only listeners added at runtime. Because of this, each
			// call replaces the handler from an earlier SetAdClickEvent or SetHouseAdClickListener
			// call instead of adding to it.
			mAdTex.GetComponent<Button>().onClick.RemoveAllListeners();
			mAdTex.GetComponent<Button>().onClick.AddListener(() =>
			{
				ClickCheck();
			}
			);
		}

		if( mAdButton != null && mAdButton.GetComponent<Button>() != null )
		{
			mAdButton.GetComponent<Button>().onClick.RemoveAllListeners();
			mAdButton.GetComponent<Button>().onClick.AddListener(() =>
			{
				ClickCheck();
			}
			);
		}
	}

	public void SetHouseAdClickListener( int _no )
	{
		// The lambdas read mHouseAdNo when clicked, not when added, so a later call with a new
		// number changes where both buttons lead.
		mHouseAdNo = _no;

		if (mAdTex.GetComponent<Button>() != null)
		{
			mAdTex.GetComponent<Button>().onClick.RemoveAllListeners();
			mAdTex.GetComponent<Button>().onClick.AddListener(() =>
			{
				AdClick(mHouseAdNo);
			}
			);
		}

		if( mAdButton != null )
		{
			mAdButton.GetComponent<Button>().onClick.RemoveAllListeners();
			mAdButton.GetComponent<Button>().onClick.AddListener(() =>
			{
				AdClick(mHouseAdNo);
			}
			);
		}
	}

	//広告クリックされた
	public void AdClick( int _no )
	{

		// Only 0 and 1 are handled, and any other number does nothing. Case 1 picks between two
		// store pages depending on Define.IsEnglishLanguage.
		switch (_no)
		{
		case 0:
                    Application.OpenURL( "market://details?id=com.example.turnworldcenter" );
				    Debug.Log( "turnworldcenter" );
			        break;
		case 1:
                    if (Define.IsEnglishLanguage())
                    {
                        Application.OpenURL("market://details?id=com.example.strike_gate");
                    }
                    else
                    {
                        Application.OpenURL("market://details?id=com.example.strike_gate_dx");
                    }
                    Debug.Log("strike_gate");
			        break;
		}
	}
}
