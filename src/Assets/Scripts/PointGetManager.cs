/*
 * Runs the reward-points dialog. It opens with a pop animation, polls the ad manager once a second
 * for earned points and adds them to save data, places the reward button depending on whether
 * video ads are available, and closes by shrinking. Polling happens while the dialog is fully
 * open, and while it is closed on the title screen or on mode select in single mode.
 * mDialogShowFlg is set 0.5 seconds after opening and cleared when closing starts, so neither
 * animation triggers polling.
 */
using UnityEngine;
using System.Collections;

// タップジョイのポイント加算UIを操作するクラス
public class PointGetManager : SingletonCustom<PointGetManager> {

    [SerializeField]
    GameObject mDialogAnchor;

	[SerializeField]
	GameObject[] mRewradAnchor;

    [SerializeField]
    TextMesh mHavePoint;

    [SerializeField]
    GameObject mTouchBlock;

	[SerializeField]
	GameObject mRewardObj;

	[SerializeField]
	GameObject mVideoAdsObj;

	// たぶんダイアログ中にしかポイント取得処理をさせないためのフラグだと考えれる
	// ダイアログを閉じるときに常にfalseにしないといけないと思う
	bool mDialogShowFlg;

	[SerializeField]
	Object_Stress mRewardButtonStress;

    [SerializeField]
	GameObject mRewardButton;

	float mPointCheckInterval;

	/// <summary>
	/// Passed to GetRewardPoint as the callback, so the amount the ad manager reports is added to
	/// the saved points.
	/// </summary>
	public void UpdatePoint( int _value )
	{
		GameSaveData.AddRulerPoint( _value );
	}

	void Update()
	{

		//ポイント表示が表示されている間はポイント更新を行う
		mRewardButtonStress.enabled = ( mDialogShowFlg && !SingletonCustom<TouchManager>.Instance.CheckHitObject( mRewardButton, 0 ) );

		// mPointCheckInterval starts at 0, so the first frame polls right away.
		mPointCheckInterval -= Time.deltaTime;
		if( mPointCheckInterval <= 0 )
		{
			if( mDialogShowFlg )
			{
				// The two polling branches cannot both fire in one tick: this one needs the flag,
				// which is set only while the anchor is active, and the one below needs the anchor
				// to be inactive.
				AdManager.Instance.GetRewardPoint( UpdatePoint );

				{

					Debug.Log( "_UpdatePoint" );

					//動画広告設定
					if( AdManager.Instance.IsVideoAdsEffectively() )
					{
						//動画広告有効
						mVideoAdsObj.SetActive( true );

						//ボタン位置調整
						mRewardObj.transform.position = mRewradAnchor[0].transform.position;
					}
					else
					{
						//動画広告無効
						mVideoAdsObj.SetActive( false );

						//ボタン位置調整
						mRewardObj.transform.position = mRewradAnchor[1].transform.position;
					}
				}
			}

			//決められた条件でのみポイント加算を受け取るリスナーを呼ぶ
			if( !mDialogAnchor.activeSelf )
			{
				if( SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.TITLE ) )
				{
					//タイトル画面
					AdManager.Instance.GetRewardPoint( UpdatePoint );
				}
				else if( SingletonCustom<SceneManager>.Instance.CheckNowScene( SceneManager.SCENE_TYPE.MODE_SELECT ) && PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 )
				{
					//モードセレクト
					AdManager.Instance.GetRewardPoint( UpdatePoint );
				}
			}

			// Resets the interval to 1 second after each check, whether or not anything was
			// polled.
			mPointCheckInterval = 1.0f;
		}
	}

    public bool IsOpenDialog()
	{
		return mDialogAnchor.activeSelf;
	}
		
	public void OpenDialog()
	{
		//背景のレイキャストブロック
		mTouchBlock.SetActive( true );

		mDialogAnchor.SetActive( true );

		// 何故かTween使いはじめスケール1のはずなのに表示が狂うので
		// 強制的にただしいスケールにセットしなおす
		CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.y = CalcManager.mCalcVector3.z = 1.0f;
		// mCalcVector3 is a shared scratch vector that is overwritten just below, so its value
		// here is only the full-size scale.
		mDialogAnchor.transform.localScale = CalcManager.mCalcVector3;

		//ストレスエフェクトを初期化
		mRewardButtonStress.Reset();

		//0のスケールからポップアニメーションしたいので設定する
		CalcManager.mCalcVector3 = CalcManager.mVector3Zero;
		CalcManager.mCalcVector3.z = 1.0f;

		//動画広告設定
		if( AdManager.Instance.IsVideoAdsEffectively() )
		{
			//動画広告有効
			mVideoAdsObj.SetActive( true );

			//ボタン位置調整
			mRewardObj.transform.position = mRewradAnchor[0].transform.position;
		}
		else
		{
			//動画広告無効
			mVideoAdsObj.SetActive( false );

			//ボタン位置調整
			mRewardObj.transform.position = mRewradAnchor[1].transform.position;
		}


		// Starts from x and y at 0 with z kept at 1. The zero-time tween pins the scale at zero,
		// and the next one grows it to 1 over 0.5 seconds, overshooting slightly with easeOutBack.
		mDialogAnchor.transform.localScale = CalcManager.mCalcVector3;
		iTween.ScaleTo(mDialogAnchor, iTween.Hash(
				iTween.PARAM_LIST.X, 0f,
				iTween.PARAM_LIST.Y, 0f,
				iTween.PARAM_LIST.TIME, 0.0f
			));
		iTween.ScaleTo(mDialogAnchor, iTween.Hash(
				iTween.PARAM_LIST.X, 1f,
				iTween.PARAM_LIST.Y, 1f,
				iTween.PARAM_LIST.TIME, 0.5f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
			));

		StartCoroutine(_OpenDialogFinish());
    }

	public IEnumerator _OpenDialogFinish()
	{
		// The 0.5-second wait matches the open tween, so polling and the pulse start only after
		// the pop finishes.
		yield return new WaitForSeconds( 0.5f );

		//表示が完全にされてからポイントの更新を受け取る
		mDialogShowFlg = true;
	}

	public void DialogContract()
	{
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01, false, 0 );

		iTween.ScaleTo(mDialogAnchor, iTween.Hash(
			iTween.PARAM_LIST.X, 0f,
			iTween.PARAM_LIST.Y, 0f,
			iTween.PARAM_LIST.TIME, 0.5f,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack
		));

		// Clearing the flag immediately stops polling and the button pulse while the dialog
		// shrinks.
		mDialogShowFlg = false;

		StartCoroutine( DialogClose() );
	}

	public IEnumerator DialogClose()
	{
		// The 0.5-second wait matches the shrink tween. Until it ends, the touch block stays up
		// and the anchor stays active, which also keeps the closed-dialog polling off.
		yield return new WaitForSeconds( 0.5f );

		Debug.Log( "DialogClose" );

		mDialogAnchor.SetActive( false );
		mTouchBlock.SetActive( false );
	}

	//動画広告のボタンが押された時の処理
	public void ClickMovieAdButton()
	{
		AdManager.Instance.PlayVideoAd(false);
		Debug.Log( "ClickMovieAdButton" );
	}

}
