/*
 * Runs as a single persistent MonoBehaviour that starts several ad SDKs at launch and sends
 * banner, interstitial, native, rewarded-video, share and review requests to the right provider.
 * Awake calls Init, which claims the static instance, survives scene loads, and registers every
 * SDK only if the network is reachable; it then sets adInitFlg, which gates ShowBanner and
 * ShowInterstitial. Rewarded video runs through PlayVideoAd, which tries AppLovin, Tapjoy and
 * Unity Ads in that order. Each provider's completion callback ends in CompleteVideoAd, which
 * either grants points and starts a cooldown kept in PlayerPrefs or runs the caller's callback.
 * Native slots keep their state in NATIVE_AD_PARAM fields shared by the request, show and
 * SDK-failure methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

/// <summary>
/// 各広告の制御スクリプト
/// </summary>
public class AdManager : MonoBehaviour
{
	// ディレクター
	private static AdManager instance;
	/// <summary>
	/// Holds the first AdManager whose Init ran; stays null until such an Awake has run.
	/// </summary>
	public static AdManager Instance {
		get {
			return instance;
		}
	}

	// ADCOLONY
	private bool mAdColonyReadyFlg;
	// TAPJOY
	private bool mTapjoyConnected;
	/// <summary>
	/// Set true when a Tapjoy view opens and false when it closes or is dismissed.
	/// </summary>
	private bool mTapjoyViewIsShowing;
	private TapjoyUnity.TJPlacement mTapjoyDirectPlay;
	/// <summary>
	/// Set true only when a content request for the placement named by TAPJOY_PLACEMENT_NAME
	/// succeeds with content available. Dismissal and some request failures clear it. With
	/// mTapjoyConnected it decides whether Tapjoy can show a video.
	/// </summary>
	private bool mTapjoyDirectPlayReady;
	/// <summary>
	/// Lets only one balance query run at a time: GetTapjoyPoint clears it before querying, and the
	/// balance, spend and failure handlers set it again.
	/// </summary>
	private bool mTapjoyGetPointReady;
	/// <summary>
	/// Set by HandleVideoComplete. The reward is paid later, when the view closes or is dismissed,
	/// and whichever handler pays clears the flag so the other one does not pay again.
	/// </summary>
	private bool mTapjoyVideoComplete;
	public delegate void TapjoyCallMethod(int _point);
	/// <summary>
	/// Callback stored by GetRewardPoint when it asks for the Tapjoy balance.
	/// </summary>
	private TapjoyCallMethod mTapjoyCallMethod;
	private bool mTaojoyRewardPointRequestWait;
	/// <summary>
	/// Makes sure the Tapjoy handlers are added only once in Init; OnDisable removes them only when
	/// this flag is set.
	/// </summary>
	private bool tapjoyInitFlg;

	// AppLovin
	private AppLovin myApplovin;

	// Dialog
	public GameObject	mDialogObj;
	public GameObject	mDialogBack;

    // Banner Init Flg
    private bool mTopBannerInitFlg;
    /// <summary>
    /// Stays false until the first ShowiMobileBanner call with _flg true creates that banner view;
    /// after that, calls only toggle its visibility.
    /// </summary>
    private bool mBottomBannerInitFlg;

    // ゲーム画面サイズ
    private static float mGameScreenWidth;
    /// <summary>
    /// Static, so the size set through SetGameScreenWidth/Height is shared by all code through the
    /// class, not tied to the instance.
    /// </summary>
    private static float mGameScreenHeight;
	/// <summary>
	/// Becomes true only at the end of a reachable-network Init. Init runs once, from Awake, so if
	/// the device is offline then, this stays false and ShowBanner and ShowInterstitial do nothing
	/// for the life of the instance.
	/// </summary>
	private bool adInitFlg = false;
	/// <summary>
	/// Recorded by PlayVideoAd and read by CompleteVideoAd to choose between granting points and
	/// calling callBackCompleteVideoAd.
	/// </summary>
	private bool isNoPointVideoAd;
	private Action callBackCompleteVideoAd;
	/// <summary>
	/// ゲーム画面のWidthを指定
	/// </summary>
	/// <param name="_width">Width.</param>
	public static void SetGameScreenWidth(float _width)
	{
		mGameScreenWidth = _width;
	}

	/// <summary>
	/// ゲーム画面のWidthを取得
	/// </summary>
	/// <returns>The game screen width.</returns>
	public static float GetGameScreenWidth()
	{
		return mGameScreenWidth;
	}

	/// <summary>
	/// ゲーム画面のHeightを指定
	/// </summary>
	/// <param name="_height">Height.</param>
	public static void SetGameScreenHeight(float _height)
	{
		mGameScreenHeight = _height;
	}

	/// <summary>
	/// ゲーム画面のHeightを取得
	/// </summary>
	/// <returns>The game screen height.</returns>
	public static float GetGameScreenHeight()
	{
		return mGameScreenHeight;
	}

	string PREF_NOW_MOVIE_AD_NO = "PREF_NOW_MOVIE_AD_NO";
	private bool mMovieAdShowFlg;
	private MOVIE_AD_TYPE mMovieAdShowNo;
	private int mNowMovieCheckNo;
	/// <summary>
	/// Passed as the app version to AdColony.Configure in Start and _InitAdColony.
	/// </summary>
	public string APP_VERSION		= "1.0.0";
	public string ADCOLONY_APP_ID	= "";
	public string ADCOLONY_ZONE_ID	= "";

	/// <summary>
	/// Configures AdColony again once the network is reachable. It connects availability changes to
	/// mAdColonyReadyFlg and each V4VC result to UpdateCurrencyText, which ends in CompleteVideoAd.
	/// </summary>
	void Start()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			AdColony.Configure (APP_VERSION, ADCOLONY_APP_ID, new [] { ADCOLONY_ZONE_ID });
			AdColony.OnAdAvailabilityChange = OnAdAvailabilityChange;
			AdColony.OnV4VCResult = UpdateCurrencyText;
		}
	}

	/// <summary>
	/// Init runs in Awake, so the singleton and SDK registration are settled before any Start in
	/// the scene runs.
	/// </summary>
	void Awake ()
	{
		Init();
	}
	void Init()
	{
		// The first instance becomes the singleton and is kept across scene loads; any later
		// AdManager reaches the else branch and destroys its own GameObject.
		if(instance == null){
			// 初期化
			instance = this;
			DontDestroyOnLoad(gameObject);
            // 初期化フラグ
            mTopBannerInitFlg = false;
            mBottomBannerInitFlg = false;
			// When offline, every SDK registration below is skipped and adInitFlg stays false;
			// nothing in this method tries again later.
			if (Application.internetReachability != NetworkReachability.NotReachable) {

				// imobile
				IMobileSdkAdsUnityPlugin.register (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_0);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_IN_ID_0);
				IMobileSdkAdsUnityPlugin.register (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_1);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_IN_ID_1);

				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_TOP_ID);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_BANNER_TOP_ID);
				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_BOTTOM_ID);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_BANNER_BOTTOM_ID);

				IMobileSdkAdsUnityPlugin.register (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_WALL_ID);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_WALL_ID);

				IMobileSdkAdsUnityPlugin.registerFullScreen (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_TEXTPOPUP_ID_0);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_TEXTPOPUP_ID_0);
				IMobileSdkAdsUnityPlugin.registerFullScreen (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_TEXTPOPUP_ID_1);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_TEXTPOPUP_ID_1);

				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_0);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_ICON_ID_0);
				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_1);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_ICON_ID_1);
				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_2);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_ICON_ID_2);
				IMobileSdkAdsUnityPlugin.registerInline (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_ICON_ID_3);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_SPOT_ICON_ID_3);

				IMobileSdkAdsUnityPlugin.registerFullScreen (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_FULLSCREEN_ID_0);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_FULLSCREEN_ID_0);
				IMobileSdkAdsUnityPlugin.registerFullScreen (I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_FULLSCREEN_ID_1);
				IMobileSdkAdsUnityPlugin.start (I_MOBILE_FULLSCREEN_ID_1);

                // Native広告
                IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_NATIVE_ID_0);
                IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_NATIVE_ID_1);
                IMobileSdkAdsUnityPlugin.start(I_MOBILE_NATIVE_ID_0);
                IMobileSdkAdsUnityPlugin.start(I_MOBILE_NATIVE_ID_1);
                // イベント通知先（このスクリプトではない場合に指定）
                IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);

				// アドジェネ
				UnityBeadSDK beadAD = new UnityBeadSDK ();
				beadAD.initializeBead480AD ("YOUR_BEAD_APP_ID");

				// タップジョイ
				if (!tapjoyInitFlg) {
					TapjoyUnity.Tapjoy.OnConnectSuccess += HandleConnectSuccess;
					TapjoyUnity.Tapjoy.OnConnectFailure += HandleConnectFailure;
					TapjoyUnity.TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
					TapjoyUnity.TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
					TapjoyUnity.TJPlacement.OnContentReady += HandlePlacementContentReady;
					TapjoyUnity.TJPlacement.OnContentShow += HandlePlacementContentShow;
					TapjoyUnity.TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
					TapjoyUnity.TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
					TapjoyUnity.TJPlacement.OnRewardRequest += HandleOnRewardRequest;
					TapjoyUnity.Tapjoy.OnAwardCurrencyResponse += HandleAwardCurrencyResponse;
					TapjoyUnity.Tapjoy.OnAwardCurrencyResponseFailure += HandleAwardCurrencyResponseFailure;
					TapjoyUnity.Tapjoy.OnSpendCurrencyResponse += HandleSpendCurrencyResponse;
					TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure += HandleSpendCurrencyResponseFailure;
					TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
					TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
					TapjoyUnity.Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
					TapjoyUnity.Tapjoy.OnVideoStart += HandleVideoStart;
					TapjoyUnity.Tapjoy.OnVideoError += HandleVideoError;
					TapjoyUnity.Tapjoy.OnVideoComplete += HandleVideoComplete;
					tapjoyInitFlg = true;
				}

				// AppLovin
				AppLovin.InitializeSdk ();
				AppLovin.SetUnityAdListener (this.gameObject.name);
				AppLovin.LoadRewardedInterstitial ();

				// UnityAds
				if (Advertisement.isSupported) {
					Advertisement.allowPrecache = true;
					Advertisement.Initialize (UNITY_ADS_ID,UNITY_ADS_TEST);
				}
				else {
					Debug.Log ("UnityAds Platform not supported");
				}

				// GoogleAdMob
				AdMobRequestBanner();

				// 広告初期化済み
				adInitFlg = true;
			}
		}
		else if(instance != this)
		{
			// A duplicate never set tapjoyInitFlg, so its OnDisable removes no handlers that the
			// singleton added.
			Destroy(this.gameObject);
		}
	}

	/// <summary>
	/// Takes off every Tapjoy handler that Init added, but only when this instance added them.
	/// </summary>
	void OnDisable() {
		if (tapjoyInitFlg) {
			Debug.Log("C#: Disabling and removing Tapjoy Delegates");
			TapjoyUnity.Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
			TapjoyUnity.Tapjoy.OnConnectFailure -= HandleConnectFailure;
			TapjoyUnity.TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
			TapjoyUnity.TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
			TapjoyUnity.TJPlacement.OnContentReady -= HandlePlacementContentReady;
			TapjoyUnity.TJPlacement.OnContentShow -= HandlePlacementContentShow;
			TapjoyUnity.TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
			TapjoyUnity.TJPlacement.OnPurchaseRequest -= HandleOnPurchaseRequest;
			TapjoyUnity.TJPlacement.OnRewardRequest -= HandleOnRewardRequest;
			TapjoyUnity.Tapjoy.OnAwardCurrencyResponse -= HandleAwardCurrencyResponse;
			TapjoyUnity.Tapjoy.OnAwardCurrencyResponseFailure -= HandleAwardCurrencyResponseFailure;
			TapjoyUnity.Tapjoy.OnSpendCurrencyResponse -= HandleSpendCurrencyResponse;
			TapjoyUnity.Tapjoy.OnSpendCurrencyResponseFailure -= HandleSpendCurrencyResponseFailure;
			TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
			TapjoyUnity.Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
			TapjoyUnity.Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
			TapjoyUnity.Tapjoy.OnVideoStart -= HandleVideoStart;
			TapjoyUnity.Tapjoy.OnVideoError -= HandleVideoError;
			TapjoyUnity.Tapjoy.OnVideoComplete -= HandleVideoComplete;
		}
	}

	void OnApplicationQuit ()
	{
	}
	/// <summary>
	/// Inits the ad colony.
	/// </summary>
	/// <returns>The ad colony.</returns>
	IEnumerator _InitAdColony()
	{
		// While AdColony is not ready, calls Configure again and waits one second. If
		// OnAdAvailabilityChange still has not set the flag, a new coroutine starts, so the
		// retries repeat once a second until the zone is ready.
		if (!mAdColonyReadyFlg) {
			AdColony.Configure (APP_VERSION, ADCOLONY_APP_ID, new [] { ADCOLONY_ZONE_ID });
			Debug.Log("AdColony.Configure(APP_VERSION, ADCOLONY_APP_ID, ADCOLONY_ZONE_ID);");
			yield return new WaitForSeconds (1.0f);
			if (!mAdColonyReadyFlg) {
				StartCoroutine (_InitAdColony ());
			}
		}
	}

	/// <summary>
	/// MAX is not a screen position; ShowBanner's default branch ignores it.
	/// </summary>
	public enum BANNER_POS {
		TOP,

		BOTTOM,

		MAX
	}

	/// <summary>
	/// Chooses which full-screen spot ShowiMobileSpotIn uses.
	/// </summary>
	public enum INTERSTITIAL_TYPE {
		RESULT,

		TITLE,
	}

	public void ShowAdGenerationBanner(BANNER_POS _pos, bool _flg)
	{

	}

	public void ShowAdGenerationInterstitial(INTERSTITIAL_TYPE _type)
	{
	}

	public void ShowAdGenerationInterstitialLoad()
	{
	}

	// iMobile
	public string I_MOBILE_PUBLISHER_ID;
	public string I_MOBILE_MEDIA_ID;
	public string I_MOBILE_SPOT_IN_ID_0;
	public string I_MOBILE_SPOT_IN_ID_1;
	public string I_MOBILE_SPOT_BANNER_TOP_ID;
	public string I_MOBILE_SPOT_BANNER_BOTTOM_ID;
	public string I_MOBILE_SPOT_WALL_ID;
	// デバック用　イベント発生率設定
	public int I_MOBILE_PERCENTAGE;

	public void iMobileSetPercentage(int _percentage)
	{
	}

	/// <summary>
	/// TITLE shows full-screen spot 0 and RESULT shows full-screen spot 1; the spot-in ids
	/// registered in Init are not used here.
	/// </summary>
	public void ShowiMobileSpotIn(INTERSTITIAL_TYPE _type)
	{
		switch(_type) {

		case INTERSTITIAL_TYPE.TITLE:
			IMobileSdkAdsUnityPlugin.show (I_MOBILE_FULLSCREEN_ID_0);
			break;

		case INTERSTITIAL_TYPE.RESULT:
			IMobileSdkAdsUnityPlugin.show (I_MOBILE_FULLSCREEN_ID_1);
			break;

		// Reached only by casting an int that is not one of the enum's members; it falls back to
		// the title spot.
		default:
			// Title
			IMobileSdkAdsUnityPlugin.show (I_MOBILE_FULLSCREEN_ID_0);
			break;
		}
	}

	/***
 		バナー表示
	 ***/
	private int miMobileBannerViewIdTop;
	private int miMobileBannerViewIdBottom;

	/// <summary>
	/// The first call with _flg true creates the banner view and saves the view id the SDK returns.
	/// Later calls pass _flg to setVisibility on that id. A first call with _flg false does
	/// nothing, so no view exists yet.
	/// </summary>
	public void ShowiMobileBanner(BANNER_POS _pos, bool _flg = true)
	{
		if (_pos == BANNER_POS.TOP) {
			if (mTopBannerInitFlg) {
				IMobileSdkAdsUnityPlugin.setVisibility (miMobileBannerViewIdTop, _flg);
			} else {
				if (_flg) {
					miMobileBannerViewIdTop = IMobileSdkAdsUnityPlugin.show (I_MOBILE_SPOT_BANNER_TOP_ID
						, IMobileSdkAdsUnityPlugin.AdType.Inline
						, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center
						, IMobileSdkAdsUnityPlugin.AdValignPosition.Top
						, true);
					mTopBannerInitFlg = true;
				}
			}
		} else if (_pos == BANNER_POS.BOTTOM) {
			if (mBottomBannerInitFlg) {
				IMobileSdkAdsUnityPlugin.setVisibility (miMobileBannerViewIdBottom, _flg);
			} else {
				if (_flg) {
					miMobileBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show (I_MOBILE_SPOT_BANNER_BOTTOM_ID
						, IMobileSdkAdsUnityPlugin.AdType.Inline
						, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center
						, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom
						, true);
					mBottomBannerInitFlg = true;
				}
			}
		}
	}

	/***
 		テキストポップアップ広告
	 ***/
	public string I_MOBILE_TEXTPOPUP_ID_0;
	public string I_MOBILE_TEXTPOPUP_ID_1;
	/// <summary>
	/// Shows a text popup only when online and Define.IsEnglishLanguage() is false. A _no of 0 or 1
	/// picks the matching spot; any other value falls back to spot 0.
	/// </summary>
	public void ShowiMobileTextPopUp(int _no = 0)
	{
		if (Application.internetReachability != NetworkReachability.NotReachable && !Define.IsEnglishLanguage()) {
			switch (_no) {
			case 0:
				IMobileSdkAdsUnityPlugin.show (I_MOBILE_TEXTPOPUP_ID_0);
				break;
			case 1:
				IMobileSdkAdsUnityPlugin.show (I_MOBILE_TEXTPOPUP_ID_1);
				break;
			default:
				IMobileSdkAdsUnityPlugin.show (I_MOBILE_TEXTPOPUP_ID_0);
				break;
	
			}
		}
	}

	/***
	スポットウォール広告
	 ***/
	public void ShowiMobileSpotWall()
	{
	}

    public string I_MOBILE_NATIVE_ID_0;
    public string I_MOBILE_NATIVE_ID_1;

    /// <summary>
    /// A struct held in fields. The lambdas in RequestNativeAd write through the imNativeAdParam_N
    /// fields of this instance, so their changes reach the stored value and not a copy.
    /// </summary>
    [Serializable]
    public struct NATIVE_AD_PARAM {
        public NativeAdManager adObj;
        /// <summary>
        /// Becomes true once real native ad data has filled the slot; until then ShowNativeAd shows
        /// house ads.
        /// </summary>
        public bool isAdInit;
        public IMobileNativeAdObject mAdData;
        /// <summary>
        /// Kept so that imobileSdkAdsSpotDidFail can retry getNativeAdData with the same callback.
        /// </summary>
        public Action<IMobileNativeAdObject[]> mImAdCallBack;
        /// <summary>
        /// Set once a request has been sent, so later RequestNativeAd calls for the slot do
        /// nothing, even if that request has not succeeded.
        /// </summary>
        public bool mAdReceiver;
    }

	/// <summary>
	/// Slots 0 and 1 are fully handled. Slot 2 is used only by IsLoadNativeAd and NativeLoadStart3.
	/// </summary>
	public NATIVE_AD_PARAM imNativeAdParam_0;
	public NATIVE_AD_PARAM imNativeAdParam_1;
    public NATIVE_AD_PARAM imNativeAdParam_2;

    /// <summary>
    /// house ad data
    /// </summary>
    public Texture2D[] mNativeHouseAd;
    public Texture2D[] mNativeHouseAdEn;
    /// <summary>
    /// Row is the house-ad index and column is the language: 0 is English, 1 is Japanese. Row order
    /// must match the order of the textures in mNativeHouseAd and mNativeHouseAdEn.
    /// </summary>
    string[,] IM_NATIVE_HOUSE_AD_TITLE = {
        { "World Spin", "世界の中心で回る" },
        { "Strike Gate", "ストライクゲート" }
    };
    string[,] IM_NATIVE_HOUSE_AD_DESC = {
        { "Press the switch to clear! An action-puzzle game that anyone can enjoy!!", "スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！" },
        { "The goal Irero to the target using the puck! Many missions are waiting for you!", "引っ張る強さと反射がポイント！ パックを弾いてターゲットをゴールへ入れろ！" }
    };

	/// <summary>
	/// One index shared by slots 0 and 1 and moved forward each time a house ad is filled. It
	/// indexes both the two-row text tables and the texture arrays, so those arrays must not have
	/// more than two entries for the index to stay in range.
	/// </summary>
	private int imNativeHouseAdNo;

    public string I_MOBILE_SPOT_ICON_ID_0;
    public string I_MOBILE_SPOT_ICON_ID_1;
    public string I_MOBILE_SPOT_ICON_ID_2;
    public string I_MOBILE_SPOT_ICON_ID_3;
    private int[] miMobileIconViewId = new int[4];
    private bool[]  mIsiMobileIcon = new bool[4];
    private int mIMobileIconSize;
    private float mIMobileIconScale;

    /// <summary>
    /// アイコン広告
    /// </summary>
    private IMobileIconParams mIconParams = new IMobileIconParams();

    private bool[] mIsImIcon = new bool[4];
    public void ShowIMobileIcon(int _no, bool _flg)
    {
    }

	public void StopIMobileIcon(int _no)
	{
	}

	public void ShowIMobileIcon(int _no, float _x, float _y,int _num = 1, int _size = 55)
	{
	}

    /// <summary>
    /// A slot that has a real ad is only shown or hidden. Otherwise, a show request first fills the
    /// slot with the next house ad. Hiding a slot that has no ad skips the fill and only calls
    /// Show(false).
    /// </summary>
    public void ShowNativeAd(int _no, bool _show = true)
    {
        switch (_no) {
        case 0:
            if (imNativeAdParam_0.isAdInit) {
                imNativeAdParam_0.adObj.Show(_show);
            } else {
                if (_show) {
                    if (imNativeAdParam_0.adObj.mAdTitle != null) {
                        // IsEnglishLanguage here is the member at the end of this class, which
                        // returns false, so the Japanese column and the mNativeHouseAd branch are
                        // taken.
                        imNativeAdParam_0.adObj.mAdTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
                    }
                    if (imNativeAdParam_0.adObj.mAdDescription != null) {
                        imNativeAdParam_0.adObj.mAdDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
                    }
                    if (IsEnglishLanguage()) {
                        if (imNativeAdParam_0.adObj.mAdTex != null) {
                            imNativeAdParam_0.adObj.mAdTex.texture = mNativeHouseAdEn[imNativeHouseAdNo];
                        }
                        imNativeAdParam_0.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
                        // The index wraps around the array length. With two textures, the shown
                        // ads go 0, 1, 0, 1 and so on across both slots.
                        imNativeHouseAdNo = (imNativeHouseAdNo + 1) % mNativeHouseAdEn.Length;
                    } else {
                        if (imNativeAdParam_0.adObj.mAdTex != null) {
                            imNativeAdParam_0.adObj.mAdTex.texture = mNativeHouseAd[imNativeHouseAdNo];
                        }
                        imNativeAdParam_0.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
                        imNativeHouseAdNo = (imNativeHouseAdNo + 1) % mNativeHouseAd.Length;
                    }
                }
                imNativeAdParam_0.adObj.Show(_show);
            }
            break;
        case 1:
            if (imNativeAdParam_1.isAdInit) {
                imNativeAdParam_1.adObj.Show(_show);
            } else {
                if (_show) {
                    if (imNativeAdParam_1.adObj.mAdTitle != null) {
                        imNativeAdParam_1.adObj.mAdTitle.text = IM_NATIVE_HOUSE_AD_TITLE[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
                    }
                    if (imNativeAdParam_1.adObj.mAdDescription != null) {
                        imNativeAdParam_1.adObj.mAdDescription.text = IM_NATIVE_HOUSE_AD_DESC[imNativeHouseAdNo, IsEnglishLanguage() ? 0 : 1];
                    }
                    if (IsEnglishLanguage()) {
                        if (imNativeAdParam_1.adObj.mAdTex != null) {
                            imNativeAdParam_1.adObj.mAdTex.texture = mNativeHouseAdEn[imNativeHouseAdNo];
                        }
                        imNativeAdParam_1.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
                        imNativeHouseAdNo = (imNativeHouseAdNo + 1) % mNativeHouseAdEn.Length;
                    } else {
                        if (imNativeAdParam_1.adObj.mAdTex != null) {
                            imNativeAdParam_1.adObj.mAdTex.texture = mNativeHouseAd[imNativeHouseAdNo];
                        }
                        imNativeAdParam_1.adObj.SetHouseAdClickListener(imNativeHouseAdNo);
                        imNativeHouseAdNo = (imNativeHouseAdNo + 1) % mNativeHouseAd.Length;
                    }
                }
                imNativeAdParam_1.adObj.Show(_show);
            }
            break;
        case 2:
            break;
        default: break;
        }
    }

    /// <summary>
    /// Sends at most one native ad request per slot. On success, the callback fills the slot's
    /// title, description and image, makes the ad clickable, and sets isAdInit so that ShowNativeAd
    /// stops using house ads.
    /// </summary>
    public void RequestNativeAd(int _no)
    {
        switch (_no) {
            case 0:
                if (!imNativeAdParam_0.mAdReceiver) {
                    imNativeAdParam_0.mImAdCallBack = (IMobileNativeAdObject[] adArray) => {
                        // Only the first element of the returned array is used. If it is null,
                        // isAdInit stays false and the slot keeps showing house ads.
                        imNativeAdParam_0.mAdData = adArray[0];
                        if (adArray[0] != null) {
                            if (imNativeAdParam_0.adObj.mAdTitle != null) {
					        // Titles up to 18 characters are kept as they are. Longer ones are cut
					        // to their first 15 characters plus " …"; for example, a 20-character
					        // title becomes 15 characters followed by the two-character suffix.
					        imNativeAdParam_0.adObj.mAdTitle.text = (imNativeAdParam_0.mAdData.AdTitle.Length <= 18) ? imNativeAdParam_0.mAdData.AdTitle : (imNativeAdParam_0.mAdData.AdTitle.Remove(15, imNativeAdParam_0.mAdData.AdTitle.Length-15) + " …");
                            }
                            if (imNativeAdParam_0.adObj.mAdDescription != null) {
                                imNativeAdParam_0.adObj.mAdDescription.text = imNativeAdParam_0.mAdData.AdDescription;
                            }
                            if (imNativeAdParam_0.adObj.mAdTex != null) {
                                imNativeAdParam_0.adObj.mAdTex.texture = imNativeAdParam_0.mAdData.AdImage;
                            }
                            // アイコン広告をボタンとして登録する
					        imNativeAdParam_0.mAdData.setClickListener(imNativeAdParam_0.adObj.mAdButton.gameObject);
					        imNativeAdParam_0.mAdData.setClickListener(imNativeAdParam_0.adObj.mAdTex.gameObject);
                            imNativeAdParam_0.isAdInit = true;
                        }
                    };
                    IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_0, imNativeAdParam_0.mImAdCallBack, false);
                    // Set right after sending the request, not when it succeeds. Later retries for
                    // this slot come only from imobileSdkAdsSpotDidFail.
                    imNativeAdParam_0.mAdReceiver = true;
                }
                break;
            case 1:
                if (!imNativeAdParam_1.mAdReceiver) {
                    imNativeAdParam_1.mImAdCallBack = (IMobileNativeAdObject[] adArray) => {
                        imNativeAdParam_1.mAdData = adArray[0];
                        if (adArray[0] != null) {
                            if (imNativeAdParam_1.adObj.mAdTitle != null) {
					        imNativeAdParam_1.adObj.mAdTitle.text = (imNativeAdParam_1.mAdData.AdTitle.Length <= 18) ? imNativeAdParam_1.mAdData.AdTitle : (imNativeAdParam_1.mAdData.AdTitle.Remove(15, imNativeAdParam_1.mAdData.AdTitle.Length-15) + " …");
                            }
                            if (imNativeAdParam_1.adObj.mAdDescription != null) {
                                imNativeAdParam_1.adObj.mAdDescription.text = imNativeAdParam_1.mAdData.AdDescription;
                            }
                            if (imNativeAdParam_1.adObj.mAdTex != null) {
                                imNativeAdParam_1.adObj.mAdTex.texture = imNativeAdParam_1.mAdData.AdImage;
                            }
                            // アイコン広告をボタンとして登録する
					        imNativeAdParam_1.mAdData.setClickListener(imNativeAdParam_1.adObj.mAdButton.gameObject);
					        imNativeAdParam_1.mAdData.setClickListener(imNativeAdParam_1.adObj.mAdTex.gameObject);
                            imNativeAdParam_1.isAdInit = true;
                        }
                    };
                    IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_1, imNativeAdParam_1.mImAdCallBack, false);
                    imNativeAdParam_1.mAdReceiver = true;
                }
                break;
                case 2:
                break;
            default: break;
        }
    }

    /// <summary>
    /// Reports whether the slot's NativeAdManager GameObject is active; slot 2 and unknown numbers
    /// give false.
    /// </summary>
    public bool IsShowNativeAd(int _no)
    {
        switch (_no) {
            case 0: return imNativeAdParam_0.adObj.gameObject.activeSelf;
            case 1: return imNativeAdParam_1.adObj.gameObject.activeSelf;
            case 2: return false;
            default: return false;
        }
    }

    /// <summary>
    /// Returns the isAdInit flag, so true means real ad data has arrived, not that the ad is on
    /// screen.
    /// </summary>
    public bool IsLoadNativeAd(int _no)
    {
        switch (_no) {
			case 0: return imNativeAdParam_0.isAdInit;
			case 1: return imNativeAdParam_1.isAdInit;
			case 2: return imNativeAdParam_2.isAdInit;
            default: return false;
        }
    }

	/// <summary>
	/// Hands the callback to the slot-0 NativeAdManager's LoadStart.
	/// </summary>
	public void NativeLoadStart(Action _callBack)
    {
        imNativeAdParam_0.adObj.LoadStart(_callBack);
    }

	public void NativeLoadStart2(Action _callBack)
    {
        imNativeAdParam_1.adObj.LoadStart(_callBack);
    }

	public void NativeLoadStart3(Action _callBack)
    {
        imNativeAdParam_2.adObj.LoadStart(_callBack);
    }

	// フルスクリーン広告
	public string I_MOBILE_FULLSCREEN_ID_0;
	public string I_MOBILE_FULLSCREEN_ID_1;

    /////////////// iMobileイベントキャッチ //////////////

    private void imobileSdkAdsSpotDidReady(string value)
    {
    }

    /// <summary>
    /// value is checked for a native spot id. The first matching slot that still has no ad sends
    /// getNativeAdData again with its stored callback. Because of the else-if, one failure event
    /// retries at most one slot.
    /// </summary>
    private void imobileSdkAdsSpotDidFail(string value)
    {
        if (!imNativeAdParam_0.isAdInit && value.IndexOf(I_MOBILE_NATIVE_ID_0) >= 0) {
            IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_0, imNativeAdParam_0.mImAdCallBack, false);
        } else if (!imNativeAdParam_1.isAdInit && value.IndexOf(I_MOBILE_NATIVE_ID_1) >= 0) {
            IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_1, imNativeAdParam_1.mImAdCallBack, false);
        }
    }

    private void imobileSdkAdsSpotDidShow(string value)
    {
    }

    private void imobileSdkAdsSpotDidClick(string value)
    {
    }

    private void imobileSdkAdsSpotDidClose(string value)
    {
    }

    /////////////// GoogleAdMobイベントキャッチ ///////////////
    // AdMob(バナー広告)
    private BannerView adMobBannerView;
    // ユニット&バナーID
	public string	FDP_UNIT_ID_ANDROID;
	public string	FDP_UNIT_ID_IOS;

    // リクエスト実行
    private void AdMobRequestBanner()
    {
		// The unit id is read from FDP_UNIT_ID_ANDROID. The banner uses the standard size at the
		// bottom of the screen.
		string adUnitId = FDP_UNIT_ID_ANDROID;

		// 画面最下部にバナー広告を表示
		adMobBannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        // 広告リクエストのインスタンスを生成
        AdRequest.Builder adRequestBuilder = new AdRequest.Builder();
        AdRequest adRequest = adRequestBuilder.Build();

        // リクエスト実行
        adMobBannerView.LoadAd(adRequest);
    }

    // AdMobのバナー広告を表示
    public void ShowAdMobBanner()
    {
		// The view is null until Init has run with a reachable network, and in that case this call
		// does nothing.
		if(adMobBannerView != null){
	        adMobBannerView.Show();
		}
    }
    //// AdMobのバナー広告を非表示
    public void HideAdMobBanner()
    {
		if(adMobBannerView != null){
			adMobBannerView.Hide();
		}
    }

	/// <summary>
	/// unityAds
	/// </summary>

	public string	UNITY_ADS_ID;
	public bool		UNITY_ADS_TEST;
	private bool	mUnityAdsRedyFlg = false;

	/// <summary>
	/// Plays only when Unity Ads is initialized and ready. Only a Finished result calls
	/// CompleteVideoAd; Skipped and Failed are only logged, so they give no reward or callback.
	/// </summary>
	public void PlayUnityAds()
	{
		if (Advertisement.isReady () && Advertisement.isInitialized) {
			ShowOptions options = new ShowOptions ();
			options.pause = true;
			options.resultCallback = (result) =>
			{
				if (result == ShowResult.Finished) {
					Debug.Log("UnityAds 再生終了");
					CompleteVideoAd();
				} else if (result == ShowResult.Skipped) {
					Debug.Log("UnityAds 動画スキップ");
				} else if (result == ShowResult.Failed) {
					Debug.Log("UnityAds 再生失敗");
				}
			};
			// A null placement id asks Unity Ads for its default placement.
			Advertisement.Show (null,options);
		}
	}

	/// <summary>
	/// BEAD
	/// </summary>
	public string	BEAD_ID;
	/// <summary>
	/// Creates a new SDK object for each call and shows the ad through it.
	/// </summary>
	public void ShowBead()
	{
		UnityBeadSDK beadAD = new UnityBeadSDK();
		beadAD.show480AD();
	}


	/// <summary>
	/// Show Combine Advertise
	/// </summary>
	public void ShowBanner(BANNER_POS _pos, bool _flg = true)
	{
		// Does nothing while offline or before Init has finished. TOP goes to the i-mobile banner
		// and BOTTOM to the AdMob banner; any other value is ignored.
		if (Application.internetReachability != NetworkReachability.NotReachable && adInitFlg) {
			switch (_pos) {
			case BANNER_POS.TOP:
				ShowiMobileBanner (_pos, _flg);
				break;
			case BANNER_POS.BOTTOM:
				if(_flg){
					ShowAdMobBanner ();
				}else{
					HideAdMobBanner ();
				}
				break;
			default:
				break;
			}
		}
	}
	// ゲーム内画面の最上部に表示する広告
	public string	ADG_TOP_BANNER_ID;
	//ゲーム内画面の最下部に表示する広告
	public string	ADG_BOTTOM_BANNER_ID;
	// 情報画面のインタースティシャル広告
	public string	ADG_INTER_RESULT_ID;
	// タイトル画面のインタースティシャル広告
	public string	ADG_INTER_TITLE_ID;

	public void ShowInterstitial(INTERSTITIAL_TYPE _type)
	{
		// Blocked while offline, before init, or when Define.IsEnglishLanguage() is true. Both
		// named types pass through unchanged to ShowiMobileSpotIn.
		if (Application.internetReachability != NetworkReachability.NotReachable && adInitFlg && !Define.IsEnglishLanguage()) {
			switch (_type){
			case INTERSTITIAL_TYPE.RESULT:
				ShowiMobileSpotIn (_type);
				break;
			case INTERSTITIAL_TYPE.TITLE:
				ShowiMobileSpotIn (_type);
				break;
			default:
				ShowiMobileSpotIn (INTERSTITIAL_TYPE.RESULT);
				break;
			}
		}
	}

    /// <summary>
    /// When Tapjoy is connected but not ready, first asks it for content, which helps a later call
    /// rather than this one. It then shows the first ready network in the order AppLovin, Tapjoy,
    /// Unity Ads, and opens a retry-later dialog if none is ready.
    /// </summary>
    public void PlayVideoAd(bool _isNoPoint = false, Action _callBack = null)
    {

		if (mTapjoyConnected && !mTapjoyDirectPlayReady) {
			if(mTapjoyDirectPlay == null)
			{
				mTapjoyDirectPlay = TapjoyUnity.TJPlacement.CreatePlacement(TAPJOY_PLACEMENT_NAME);
			}
			if(mTapjoyDirectPlay != null)
			{
				mTapjoyDirectPlay.RequestContent();
			}
		}

		// Uses the same order as IsCanPlayVideAd, so when that check returns true, this call shows
		// an ad instead of the dialog.
		if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo()) {
			// AppLovin
			AppLovin.ShowRewardedInterstitial();
		} else if (IsTapjoyDirectPlayReady()) {
			// タップジョイダイレクトプレイ
			ShowTapjoyDirectPlay ();
		} else if (Advertisement.isReady () && Advertisement.isInitialized) {
			// UnityAds
			PlayUnityAds ();
		} else {
			// どの広告も配信されていない時
			SingletonCustom<Tk2dDialogManager> .Instance.OpenDialog ("しばらく時間を" + Environment.NewLine + "おいてから" + Environment.NewLine + "お試し下さい");
		}

		// Set after the show call, including the dialog case; each call replaces the callback from
		// the call before.
		isNoPointVideoAd = _isNoPoint;
		callBackCompleteVideoAd = _callBack;

    }

	/// <summary>
	/// Called from the Unity Ads Finished result, the Tapjoy close and dismiss handlers, the
	/// AdColony V4VC result and AppLovin's hidden event. Points and the callback exclude each
	/// other: the callback runs only for no-point videos.
	/// </summary>
	void CompleteVideoAd()
	{
		if (!isNoPointVideoAd) {
			// ポイント100加算
			GameSaveData.AddRulerPoint(Define.POINT_MOVIE_AD);
			SingletonCustom<CutInManager>.Instance.ShowCutIn (Define.POINT_MOVIE_AD);
			// ビデオ広告の投下済みフラグをtrueにする
			PlayerPrefs.SetInt("MOVIE_AD_FLG",1);
			DateTime dt = DateTime.Now;
			// PlayerPrefs cannot store a long, so DateTime.ToBinary is saved as a decimal string
			// and read back with Convert.ToInt64.
			PlayerPrefs.SetString("MOVIE_AD_SAVE_TIME",dt.ToBinary().ToString());
			PlayerPrefs.Save();
		} else if (callBackCompleteVideoAd != null) {
			callBackCompleteVideoAd();
		}
	}

	private enum MOVIE_AD_TYPE{

		UNITY_ADS,

		APPLIPROMOTION,

		MAX,
	}

	/// <summary>
	/// Checks the same three providers in the same order as PlayVideoAd.
	/// </summary>
	public bool IsCanPlayVideAd()
	{
		// Check Applovin
		if (AppLovin.IsIncentInterstitialReady() || AppLovin.IsPreloadedInterstitialVideo()) {
			return true;
		}

		// Check TapjoyDirectPlay
		if (IsTapjoyDirectPlayReady()) {
			return true;
		}

		// Check UnityAds
		if (Advertisement.isReady() && Advertisement.isInitialized) {
			return true;
		}

		return false;
	}

	public void ShowShare(string _title, string _text)
	{
		// Opens an Android share intent with the title and text; the third argument is an empty
		// string.
		AndroidSocialGate.StartShareIntent(_title, _text, String.Empty);
	}

	public void ShowShareLine(string _text)
	{
		// The text is URL-escaped as UTF-8 before it is added to the share URL.
		Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(_text, System.Text.Encoding.UTF8));
	}

	public void ShowShareTwitter(string _text, string _path = "")
	{
		// A fixed hashtag is added to the end of every posted text.
		Twitter.Post (_text + " #ねぇ、かして。", "", _path);
	}

	public void FelloActive(bool _flg)
	{
	}

	/// <summary>
	/// Turns a pixel size into density-independent units by reading the Android display density
	/// through JNI and rounding half up. For example, 111 pixels at a density of 2.0 gives 55.5 +
	/// 0.5, which truncates to 56.
	/// </summary>
	private static int getDensitySize(int size) {
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject display = activity.Call<AndroidJavaObject>("getWindowManager").Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", metrics);
		float density = metrics.Get<float>("density");
		return (int) (size / density + 0.5f);
	}

	/// <summary>
	/// Returns true when no reward cooldown is active. If the flag is set, it compares the seconds
	/// since the saved time with Define.MOVIE_TIME_SPAN. For example, with a span of 600, a save
	/// 300 seconds ago gives false, and one 700 seconds ago clears the flag and gives true.
	/// </summary>
	public bool IsVideoAdsEffectively()
	{
		if(PlayerPrefs.GetInt("MOVIE_AD_FLG") == 1)
		{
			DateTime dt = System.DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("MOVIE_AD_SAVE_TIME")));
			if((System.DateTime.Now - dt).TotalSeconds >= Define.MOVIE_TIME_SPAN)
			{
				PlayerPrefs.SetInt("MOVIE_AD_FLG",0);
				PlayerPrefs.Save();
				return true;
			}
			else
			{
				return false;
			}
		}
		else
		{
			return true;
		}
	}
	#region TAPJOY
	/// <summary>
	/// The request handlers compare placement names with this value, so only this placement can set
	/// mTapjoyDirectPlayReady.
	/// </summary>
	private string TAPJOY_PLACEMENT_NAME = "DirectPlay";

	public bool IsTapjoyDirectPlayReady()
	{
		return (mTapjoyConnected && mTapjoyDirectPlayReady);
	}

	public void ShowTapjoyDirectPlay()
	{
		// Expects mTapjoyDirectPlay to exist already; PlayVideoAd calls this only after
		// IsTapjoyDirectPlayReady returns true.
		mTapjoyDirectPlay.ShowContent();
	}

	public IEnumerator _GetTapjoyPoint()
	{
		// Each run waits one second and then starts a new copy of itself, so once started, a new
		// run follows every second.
		yield return new WaitForSeconds(1.0f);
		StartCoroutine (_GetTapjoyPoint());
	}

	public void GetTapjoyPoint()
	{
		// Sends a balance query only when Tapjoy is ready and no earlier query is still waiting;
		// the flag is cleared until a handler sets it again.
		if (IsTapjoyDirectPlayReady () && mTapjoyGetPointReady) {
			TapjoyUnity.Tapjoy.GetCurrencyBalance ();
			mTapjoyGetPointReady = false;
		}
	}

	public void GetRewardPoint(TapjoyCallMethod _method)
	{
		// Does nothing while Tapjoy is not connected. Otherwise, unless
		// mTaojoyRewardPointRequestWait is set, it stores _method and asks for the balance.
		if (!mTapjoyConnected) {
			return;
		}
		if (!mTaojoyRewardPointRequestWait) {
			mTapjoyCallMethod = _method;
			TapjoyUnity.Tapjoy.GetCurrencyBalance ();
		}
	}
	/// <summary>
	/// Handles the connect success.
	/// </summary>
	public void HandleConnectSuccess()
	{
		// Marks Tapjoy as connected and allows balance queries. It creates the placement once and
		// requests content; HandlePlacementRequestSuccess later sets the ready flag.
		Debug.Log ("C#: Handle Connect Success");
		mTapjoyConnected = true;
		mTapjoyGetPointReady = true;
		if(mTapjoyDirectPlay == null)
		{
			mTapjoyDirectPlay = TapjoyUnity.TJPlacement.CreatePlacement(TAPJOY_PLACEMENT_NAME);
		}
		if(mTapjoyDirectPlay != null)
		{
			mTapjoyDirectPlay.RequestContent();
		}
	}

	/// <summary>
	/// Handles the connect failure.
	/// </summary>
	public void HandleConnectFailure()
	{
		Debug.Log ("C#: Handle Connect Failure");
		// Calls Connect again right away after each failure.
		TapjoyUnity.Tapjoy.Connect ();
	}
	
	/// <summary>
	/// Handles the view will open.
	/// </summary>
    /// <param name="viewType">View type.</param>
	public void HandleViewWillOpen (int viewType)
	{
		// Stops the main and title BGM before a Tapjoy view opens.
		Debug.Log ("C#: HandleViewWillOpen, viewType: " + viewType);
		SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.MAIN_00);
		SingletonCustom<AudioManager>.Instance.BgmStop (AudioManager.BGM_INDEX.TITLE);
	}
	
	/// <summary>
	/// Handles the view did open.
	/// </summary>
    /// <param name="viewType">View type.</param>
	public void HandleViewDidOpen (int viewType)
	{
		Debug.Log ("C#: HandleViewDidOpen, viewType: " + viewType);
		mTapjoyViewIsShowing = true;
	}
	
	/// <summary>
	/// Handles the view will close.
	/// </summary>
    /// <param name="viewType">View type.</param>
	public void HandleViewWillClose (int viewType)
	{
		Debug.Log ("C#: HandleViewWillClose, viewType: " + viewType);
	}
	
	/// <summary>
	/// Handles the view did close.
	/// </summary>
    /// <param name="viewType">View type.</param>
	public void HandleViewDidClose (int viewType)
	{
		Debug.Log ("C#: HandleViewDidClose, viewType: " + viewType);
		// After resuming title BGM on the ruler-select scene, pays the reward only if a video
		// completed, then clears the flag so the dismiss handler does not pay a second time.
		mTapjoyViewIsShowing = false;

        // sukima
        if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.RULER_SELECT)) {
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.TITLE, true, 0.0f, Define.BGM_VOLUME, 1.0f);
		}
		if (mTapjoyVideoComplete) {
			CompleteVideoAd ();
			mTapjoyVideoComplete = false;
		}
	}

	/// <summary>
	/// Handles the placement request success.
	/// </summary>
    /// <param name="placement">Placement.</param>
	public void HandlePlacementRequestSuccess(TapjoyUnity.TJPlacement placement)
	{
		//placement request successful
		if (placement.IsContentAvailable() == true) {
			// Only the placement named by TAPJOY_PLACEMENT_NAME can mark Tapjoy as ready.
			if(placement.GetName() == TAPJOY_PLACEMENT_NAME)
			{
				Debug.Log ("C#: Content available for " + placement.GetName());
				mTapjoyDirectPlayReady = true;
			}
		} else {
			Debug.Log ("C#: No content available for " + placement.GetName());
		}
	}
		
	/// <summary>
	/// Handles the placement request failure.
	/// </summary>
    /// <param name="placement">Placement.</param>
    /// <param name="error">Error.</param>
	public void HandlePlacementRequestFailure(TapjoyUnity.TJPlacement placement, string error)
	{
		Debug.Log ("C#: HandlePlacementRequestFailure");

		Debug.Log ("C#: Request for " + placement.GetName() + " has failed because: " + error);

		// If the failed placement still reports content and is the placement named by
		// TAPJOY_PLACEMENT_NAME, content is requested again and the ready flag is cleared until
		// that request succeeds.
		if (placement.IsContentAvailable() == true) { 
			if(placement.GetName() == TAPJOY_PLACEMENT_NAME)
			{
				Debug.Log ("C#: Content available for " + placement.GetName());
				mTapjoyDirectPlay.RequestContent();
				mTapjoyDirectPlayReady = false;
			}
		}

	}

	/// <summary>
	/// Handles the placement content ready.
	/// </summary>
    /// <param name="placement">Placement.</param>
	public void HandlePlacementContentReady(TapjoyUnity.TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentReady");
		if (placement.IsContentAvailable() == true) { 
		}
		else {
			Debug.Log ("C#: no content");
		}
	}
	
	/// <summary>
	/// Handles the placement content show.
	/// </summary>
    /// <param name="placement">Placement.</param>
	public void HandlePlacementContentShow(TapjoyUnity.TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentShow");
	}
	
	/// <summary>
	/// Handles the placement content dismiss.
	/// </summary>
    /// <param name="placement">Placement.</param>
	public void HandlePlacementContentDismiss(TapjoyUnity.TJPlacement placement)
	{
		Debug.Log ("C#: HandlePlacementContentDismiss");
		// The shown content is used up, so readiness is cleared. Any pending reward is paid, and
		// then new content is requested so HandlePlacementRequestSuccess can mark the next video
		// ready.
		mTapjoyDirectPlayReady = false;
		mTapjoyViewIsShowing = false;
        // sukima
        if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.RULER_SELECT)) {
			SingletonCustom<AudioManager>.Instance.BgmPlay (AudioManager.BGM_INDEX.TITLE, true, 0.0f, Define.BGM_VOLUME, 1.0f);
		}
		if (mTapjoyVideoComplete) {
			CompleteVideoAd ();
			mTapjoyVideoComplete = false;
		}

		mTapjoyDirectPlay.RequestContent ();
	}

	void HandleOnPurchaseRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string productId)
	{
		Debug.Log("C#: HandleOnPurchaseRequest");
		// Marks the action request as completed without doing anything else with it.
		request.Completed();
	}

	void HandleOnRewardRequest(TapjoyUnity.TJPlacement placement, TapjoyUnity.TJActionRequest request, string itemId, int quantity)
	{
		Debug.Log("C#: HandleOnRewardRequest");
		request.Completed();
	}
	public void HandleAwardCurrencyResponse(string currencyName, int balance)
	{
		Debug.Log ("C#: HandleAwardCurrencySucceeded: currencyName: " + currencyName + ", balance: " + balance);
	}
	public void HandleAwardCurrencyResponseFailure(string error)
	{
		Debug.Log ("C#: HandleAwardCurrencyResponseFailure: " + error);
	}
	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		Debug.Log ("C#: HandleGetCurrencyBalanceResponse: currencyName: "  + currencyName + ", balance: " + balance);
		if (!mTapjoyConnected) {
			return;
		}
        // A positive balance leaves mTapjoyGetPointReady false, so GetTapjoyPoint stays blocked
        // until a spend response or a failure handler sets it again; a zero or negative balance
        // allows it at once.
        if (balance > 0) {
		} else {
			mTapjoyGetPointReady = true;
		}
	}
	public void HandleGetCurrencyBalanceResponseFailure(string error)
	{
		Debug.Log ("C#: HandleGetCurrencyBalanceResponseFailure: " + error);
		mTapjoyGetPointReady = true;
	}
	public void HandleSpendCurrencyResponse(string currencyName, int balance)
	{
		Debug.Log ("C#: HandleSpendCurrencyResponse: currencyName: " + currencyName + ", balance: " + balance);
		// A spend response allows balance queries again and clears the reward-request wait flag
		// that GetRewardPoint checks.
		mTapjoyGetPointReady = true;
		mTaojoyRewardPointRequestWait = false;
	}
	public void HandleSpendCurrencyResponseFailure(string error)
	{
		Debug.Log ("C#: HandleSpendCurrencyResponseFailure: " + error);
		mTapjoyGetPointReady = true;
	}
	public void HandleEarnedCurrency(string currencyName, int amount)
	{
		Debug.Log ("C#: HandleEarnedCurrency: currencyName: " + currencyName + ", amount: " + amount);
	}
	/// <summary>
	/// Handles the video start.
	/// </summary>
	public void HandleVideoStart()
	{
		Debug.Log ("C#: HandleVideoStarted");
	}
	/// <summary>
	/// Handles the video error.
	/// </summary>
    /// <param name="status">Status.</param>
	public void HandleVideoError(string status)
	{
		Debug.Log ("C#: HandleVideoError, status: " + status);
	}
	/// <summary>
	/// Handles the video complete.
	/// </summary>
	public void HandleVideoComplete()
	{
		Debug.Log ("C#: HandleVideoComplete");
		// Only records the completion; the reward is paid when the view is dismissed or closed.
		mTapjoyVideoComplete = true;
	}
	#endregion

	#region ADCOLONY
	public void OnAdAvailabilityChange (bool available, string zoneIdChanged)
	{
		// Ready only when the change is "available" for the configured zone. Any other change,
		// including another zone becoming available, clears the flag.
		if (available && ADCOLONY_ZONE_ID == zoneIdChanged) {
			mAdColonyReadyFlg = true;
			Debug.Log ("OnAdAvailabilityChange : true;");
		}
		else {
			mAdColonyReadyFlg = false;
			Debug.Log ("OnAdAvailabilityChange : false;");
		}
	}

	public void UpdateCurrencyText (bool success, string currencyName, int currencyAwarded)
	{
		Debug.Log ("OnV4VCResult WAS JUST TRIGGERED.");
		Debug.Log ("Was Successful: " + success);
		Debug.Log ("--------------------------------");
		// Every V4VC result reaches CompleteVideoAd after logging, whatever its success value.
		CompleteVideoAd ();
	}
	#endregion
	#region AppLovin
	void onAppLovinEventReceived(string ev)
	{
		// Events are matched by substring in this order. Only HIDDENREWARDED acts: it preloads the
		// next rewarded interstitial and then completes the current video.
		if (ev.Contains ("REWARDAPPROVEDINFO")) {
			Debug.Log("AppLovin REWARDAPPROVEDINFO");
		}
		else if (ev.Contains("LOADEDREWARDED"))
		{
			Debug.Log("AppLovin LOADEDREWARDED");
		}
		else if (ev.Contains("LOADREWARDEDFAILED"))
		{
			Debug.Log("AppLovin LOADREWARDEDFAILED");
		}
		else if (ev.Contains("HIDDENREWARDED"))
		{
			Debug.Log("AppLovin HIDDENREWARDED");
			AppLovin.LoadRewardedInterstitial();
			CompleteVideoAd();
		}
	}
	#endregion
	#region Easy App Review
	public void ShowReview()
	{
		// This first text is always replaced by one of the two branches below, depending on
		// Define.IsEnglishLanguage().
		string viewStr = "If you enjoy playing PleaseLendToMe," + Environment.NewLine + "please take a moment to rate the app. Thank you for your support!";
		if(Define.IsEnglishLanguage())
		{
			viewStr = "If you enjoy playing PleaseLendToMe," + Environment.NewLine + "please take a moment to rate the app. Thank you for your support!";
		}
		else
		{
			viewStr = "「ねぇ、かして。」をプレイしていただきありがとうございます！" + Environment.NewLine + Environment.NewLine + "アプリを楽しいと思っていただけましたら、評価にて☆5を付けてもらえると光栄です！";
		}

		if(Define.IsEnglishLanguage())
		{
			DialogManager.Instance.SetLabel ("Rate Now", "Not now", "Close");
		}
		else
		{
			DialogManager.Instance.SetLabel ("今すぐ評価！", "あとで", "Close");
		}
		// When the user picks the positive option, the store page opens and a review flag is
		// saved; dismissing the dialog saves nothing.
		DialogManager.Instance.ShowSelectDialog (viewStr, (result) => {

			if (result) {
				Application.OpenURL ("market://details?id=jp.co.dravito.lormerio.pleaselendtome");
				// The key is the string concatenated with the int 1, so the value is stored under
				// "SAVE_REVIEW_FLG1".
				PlayerPrefs.SetInt ("SAVE_REVIEW_FLG" + 1, 1);
				PlayerPrefs.Save ();
			}
		});
	}
	#endregion

    public bool IsEnglishLanguage()
    {
		// Always returns false, so the house-ad code in ShowNativeAd always uses the Japanese text
		// and mNativeHouseAd. Other methods use Define.IsEnglishLanguage() instead.
		return false;
    }
}
