using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// DirectTap plugin wrapper class for android.
/// If you want to use it, assign this to a Game Object.
/// </summary>
public class DirectTapPluginAndroid : MonoBehaviour
{
	//-----------------------------------------------------------------
	//     プロパティ
	//-----------------------------------------------------------------

	//-----

	// NOTE: android alias of DirectTapFullScreen.FULLSCREEN_ORIENTATION_AUTO
	/// <summary>
	/// FullScreen orientation constant. Displays the FullScreen in the orientation of the device
	/// (on portrait or landscape when the device's orientation sensor is activated).
	/// </summary>
	public const int FullScreenOrientationAuto = 1;
	
	// NOTE: android alias of DirectTapFullScreen.FULLSCREEN_ORIENTATION_PORTRAIT
	/// <summary>
	/// FullScreen orientation constant. Displays the FullScreen in portrait orientation.
	/// </summary>
	public const int FullScreenOrientationPortrait = 2;
	
	// NOTE: android alias of DirectTapFullScreen.FULLSCREEN_ORIENTATION_LANDSCAPE
	/// <summary>
	/// FullScreen orientation constant. Displays the FullScreen in landscape orientation.
	/// </summary>
	public const int FullScreenOrientationLandscape = 3;
	
	
	//-----
	
	/// <summary>
	/// Icon orientation constant. The icons are displayed horizontally.
	/// </summary>
    public const string IconOrientationHorizontal = "'horizontal'";
	
	
	/// <summary>
	/// Icon orientation constant. The icons are displayed vertically.
	/// </summary>
    public const string IconOrientationVertical = "'vertical'";

	
	//-----

	/// <summary>
	/// Icon position constant. Displays the icon at the top center of the View.
	/// </summary>
    public const string IconPositionTop = "'top'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the bottom center of the View.
	/// </summary>
    public const string IconPositionBottom = "'bottom'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the middle left of the View.
	/// </summary>
    public const string IconPositionLeft = "'left'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the middle right of the View.
	/// </summary>
    public const string IconPositionRight = "'right'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the top left of the View.
	/// </summary>
    public const string IconPositionTopLeft = "'top-left'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the top right of the View.
	/// </summary>
    public const string IconPositionTopRight = "'top-right'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the bottom left of the View.
	/// </summary>
    public const string IconPositionBottomLeft = "'bottom-left'";
	
	
	/// <summary>
	/// Icon position constant. Displays the icon at the bottom right of the View.
	/// </summary>
    public const string IconPositionBottomRight = "'bottom-right'";


	//-----
	
	/// <summary>
	/// Banner position constant. Displays the banner at the top of the View. The banner will be positioned at the screen edge.
	/// </summary>
	public const string BannerPositionTop = "'top'";
	
	
	/// <summary>
	/// Banner position constant. Displays the banner at the bottom of the View. The banner will be positioned at the screen edge.
	/// </summary>
	public const string BannerPositionBottom = "'bottom'";

	
	//-----

	/// <summary>
	/// Error cause constant for the event <see cref="DirectTapPluginAndroid#onShowNotPossible"/>.
	/// </summary>
	public const int ShowErrorNoApplication = 0;
	
	
	/// <summary>
	/// Error cause constant for the event <see cref="DirectTapPluginAndroid#onShowNotPossible"/>.
	/// </summary>
	public const int ShowErrorGUI = 1;
	
	
	/// <summary>
	/// Success cause constant for the event <see cref="DirectTapPluginAndroid#onShowNotPossible"/>.
	/// </summary>
	public const int ShowNoticeAppliAllInstalled = 2;
	
	
	/// <summary>
	/// Success cause constant for the event <see cref="DirectTapPluginAndroid#onShowNotPossible"/>.
	/// You get this cause if the display of a FullScreen has already taken place or the campaign is over.
	/// </summary>
	public const int ShowNoticeNotLoaded = 3;
	
	
	/// <summary>
	/// Error cause constant for the event <see cref="DirectTapPluginAndroid#onFailedToReceiveAds"/>.
	/// </summary>
	public const int GetErrorNoApplication = 0;
	
	
	/// <summary>
	/// Success cause constant for the event <see cref="DirectTapPluginAndroid#onFailedToReceiveAds"/>.
	/// </summary>
	public const int GetNoticeAppliAllInstalled = 2;

	
	//-----

	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissBackButton = 0;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissCloseButton = 1;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissFinishButton = 2;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissOutside = 3;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissOpenUrl = 4;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissDownload = 5;
	
	
	/// <summary>
	/// Dismiss cause constant for the <see cref="DirectTapPluginAndroid#onDismiss"/> event.
	/// It is also added to the <see cref="DirectTapPluginAndroid#onMethodCall"/> call.
	/// </summary>
	public const int DismissMethodCall = 6;

	//-----------------------------------------------------------------
	//     ブロック固有定数
	//-----------------------------------------------------------------

	// NOTE: android alias of ApiBanner.TYPE_BANNER
	private const int TypeBanner = 3;
	
	
	// NOTE: android alias of ApiBanner.TYPE_LARGE_BANNER
	private const int TypeLargeBanner = 4;
	
	
	// NOTE: android alias of ApiBanner.TYPE_LANDSCAPE_BANNER
	private const int TypeLandscapeBanner = 5;
	
	//-----
	
	// NOTE: android alias of ApiAds.TYPE_ICON_ADS
	private const int TypeAdsIcon = 11;
	
	
	// NOTE: android alias of ApiAds.TYPE_RECTANGLE_ADS
	private const int TypeAdsRectangle = 12;


	// NOTE: android alias of ApiAds.TYPE_BANNER_ADS
	private const int TypeAdsBanner = 13;
	
	
	// NOTE: android alias of ApiAds.TYPE_LARGE_BANNER_ADS
	private const int TypeAdsLargeBanner = 14;
	
	
	// NOTE: android alias of ApiAds.TYPE_LANDSCAPE_BANNER_ADS
	private const int TypeAdsLandscapeBanner = 15;

	//-----------------------------------------------------------------
	//     プロパティ(プラットフォーム依存)
	//-----------------------------------------------------------------

	private static AndroidJavaClass directTap;


	//-----------------------------------------------------------------
	//     公開メソッド
	//-----------------------------------------------------------------

	#region Start

	/***********************************************
	/ Start
	/***********************************************/
	
	
	/// <summary>
	/// A class that allows you to start up DirectTap and changes the settings.
	/// </summary>
	public class Starter
	{
		/// <summary>
		/// The application code is not checked here. Null or empty reaches the Java start call as
		/// is.
		/// </summary>
		private string applicationCode = null;
		
		/// <summary>
		/// This is always non-null, so Start always sends ConvertToJSON output, which is an empty
		/// string when nothing was set.
		/// </summary>
		private DirectTapPluginAndroid.Config configuration = new DirectTapPluginAndroid.Config();
		
		/// <summary>
		/// Test mode travels as its own start argument, not inside the settings text.
		/// </summary>
		private bool testMode = false;

		//-----

		/// <summary>
		/// Initializes a new instance of the Starter class with applicationCode.
		/// </summary>
		/// <param name='applicationCode'>
		/// You must pass the application code for the parameter. It was provided in the DirectTap website.
		/// </param>
		public Starter(string applicationCode)
		{
			this.applicationCode = applicationCode;
		}

		//-----
		
		/// <summary>
		/// The orientation of the full screen.
		/// You can specify full screen orientation with the <see cref="DirectTapPluginAndroid"/>eters 
		/// <see cref="DirectTapPluginAndroid.FullScreenOrientationAuto"/>, 
		/// <see cref="DirectTapPluginAndroid.FullScreenOrientationPortrait"/> or 
		/// <see cref="DirectTapPluginAndroid.FullScreenOrientationLandscape"/> constants.
		/// If you do not specify anything, the orientation corresponds to the current display.
		/// </summary>
		/// <param name='fullScreenOrientation'>
		/// The orientation of the display. Only <see cref="DirectTapPluginAndroid.FullScreenOrientationAuto"/>, 
		/// <see cref="DirectTapPluginAndroid.FullScreenOrientationPortrait"/> or 
		/// <see cref="DirectTapPluginAndroid.FullScreenOrientationLandscape"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.Starter SetFullScreenOrientation(int fullScreenOrientation)
		{
			// The value is not checked here. ConvertToJSON only writes 1, 2 or 3, so the default 0
			// or any other number leaves orientation to the device.
			this.configuration.fullScreenOrientation = fullScreenOrientation;
			return this;
		}

		//-----
		
		/// <summary>
		/// The Icon orientation.
		/// You can specify the icon orientation with the 
		/// <see cref="DirectTapPluginAndroid.IconOrientationHorizontal"/> and  
		/// <see cref="DirectTapPluginAndroid.IconOrientationVertical"/> parameters.
		/// This parameter is ignored if the <see cref="DirectTapPluginAndroid.SetIconPosition"/> method is invoked.
		/// </summary>
		/// <param name='iconOrientation'>
		/// The orientation of the icon. Only the <see cref="DirectTapPluginAndroid.IconOrientationHorizontal"/> and  
		/// <see cref="DirectTapPluginAndroid.IconOrientationVertical"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.Starter SetIconOrientation(string iconOrientation)
		{
			// Only an exact match of one of the two quoted constants is sent. An unquoted
			// "horizontal" is dropped when the settings are built.
			this.configuration.iconOrientation = iconOrientation;
			return this;
		}
		
		//-----

		/// <summary>
		/// The Icon position. You can specify the icon position with these parameters:
		/// <see cref="DirectTapPluginAndroid.IconPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottom"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionLeft"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionRight"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionTopLeft"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionTopRight"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottomLeft"/> and 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottomRight"/>.
		/// If the user rotates the device, the icons will not move.
		/// </summary>
		/// <param name='iconPosition'>
		/// The position of the icon. Only the <see cref="DirectTapPluginAndroid.IconPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottom"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionLeft"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionRight"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionTopLeft"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionTopRight"/>, 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottomLeft"/> and 
		/// <see cref="DirectTapPluginAndroid.IconPositionBottomRight"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.Starter SetIconPosition(string iconPosition)
		{
			// Only an exact match of one of the eight quoted constants is sent. Anything else is
			// dropped silently.
			this.configuration.iconPosition = iconPosition;
			return this;
		}
		
		//-----

		/// <summary>
		/// The Icon size. 75, 100 and 125 are preset sizes.
		/// </summary>
		/// <param name='iconSize'>
		/// The size of the icon.
		/// </param>
		public DirectTapPluginAndroid.Starter SetIconSize(int iconSize)
		{
			// 0 means "not set" and is not sent. Other values, negative ones included, are passed
			// through unchanged.
			this.configuration.iconSize = iconSize;
			return this;
		}

		//-----

		/// <summary>
		/// The number of icons displayed. The maximum number of icons is 20.
		/// If you display more than 20 icons, only the top 20 icons will be displayed.
		/// </summary>
		/// <param name='iconNumber'>
		/// The number of icons.
		/// </param>
		public DirectTapPluginAndroid.Starter SetIconNumber(int iconNumber)
		{
			// The value is not clamped here. For example, 25 is sent as 25, and 0 leaves the key
			// out.
			this.configuration.iconNumber = iconNumber;
			return this;
		}

		//-----

		/// <summary>
		/// Enables or disables the test mode. 
		/// if the parameter is true, the test mode is enabled, otherwise it is disabled. 
		/// When the application is released, the test mode must be disabled. The default value is false.
		/// </summary>
		/// <param name='testMode'>
		/// Whether or not the test mode is enabled.
		/// </param>
		public DirectTapPluginAndroid.Starter SetTestMode(bool testMode)
		{
			this.testMode = testMode;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// Starts DirectTap with the Starter settings.
		/// </summary>
		public void Start()
		{
			// The settings are read only at this point. Setter calls made after Start do not reach
			// the Java side unless Start is called again.
			DirectTapPluginAndroid.Start(applicationCode, configuration, testMode);
		}
	}

	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------

	/***********************************************
	/ Start
	/***********************************************/

	private static void Start(string applicationCode, DirectTapPluginAndroid.Config config, bool testMode)
	{
		// A null config sends null instead of text. An untouched config sends an empty string.
		string jsonConfig = null;
		if (config != null)
		{
			jsonConfig = config.ConvertToJSON();
		}
		// The argument order must match the Java start method: code, settings text, test mode.
		DirectTap.CallStatic("start", new object[] { applicationCode, jsonConfig, testMode });
	}

	#endregion

	//-----

	#region FullScreen

	/***********************************************
	/ FullScreen
	/***********************************************/
	
	
	/// <summary>
	/// A class that allows you to display a full-screen DirectTap advertising campaign.
	/// </summary>
	public class FullScreen
	{
		private bool useListener = false;
		
		private bool noWait = false;

		//-----
		
		/// <summary>
		/// Initializes a new instance of the FullScreen class.
		/// </summary>
		public FullScreen()
		{
		}
		
		//-----
		
		/// <summary>
		/// Sets whether or not to use a listener. 
		/// The defaut value is false.
		/// If you set useListener to true and the display has been called, you can get the display start event 
		/// (<see cref = "DirectTapPluginAndroid#onShow"/>), the display restriction event (<see cref = "DirectTapPluginAndroid#onShowNotPossible"/>) 
		/// and the dismiss event (<see cref = "DirectTapPluginAndroid#onDismiss"/>).
		/// </summary>
		/// <param name='useListener'>
		/// Whether or not to use a listener.
		/// </param>
		public DirectTapPluginAndroid.FullScreen SetUseListener(bool useListener)
		{
			this.useListener = useListener;
			return this;
		}

		//-----
		
		/// <summary>
		/// Sets whether or not to force a FullScreen display. The defaut value is false.
		/// If you set noWait to true and the display is restricted for a short time,
		/// a message is displayed to allow the user to know that the display is not possible and 
		/// you are still unable to display a FullScreen.
		/// </summary>
		/// <param name='noWait'>
		/// Whether or not to force a display.
		/// </param>
		public DirectTapPluginAndroid.FullScreen SetNoWait(bool noWait)
		{
			this.noWait = noWait;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// Displays or switches a DirectTap FullScreen campaign to display. The FullScreen campaigns are prepared during browsing.
		/// If there is no campaign or if the campaign already presented, a message is displayed to allow the user to know that the display is not possible.
		/// If you set useListener to true, you can get the event when the display is possible and the event if the display is not possible.
		/// If you display a FullScreen without downloading a campaign, you get this message: "No applications were prepared".
		/// </summary>
		public void Show()
		{
			// useListener and noWait are read at the time of each Show call, so they can be
			// changed between calls.
			DirectTapPluginAndroid.ShowFullScreen(useListener, noWait);
		}
		
		//-----
		
		/// <summary>
		/// Dismissed a DirectTap FullScreen.
		/// </summary>
		public static void Dismiss()
		{
			// false marks the FullScreen context. FinishScreen.Dismiss calls the same Java method
			// with true.
			DirectTapPluginAndroid.DismissFullScreen(false);
		}
	}
	
	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------

	/***********************************************
	/ FullScreen
	/***********************************************/
	
	private static void ShowFullScreen(bool useListener, bool noWait)
	{
		DirectTap.CallStatic("showFullScreen", new object[] { useListener, noWait });
	}
	
	/// <summary>
	/// FullScreen and FinishScreen share one Java dismiss call. onFinish selects the finish
	/// context.
	/// </summary>
	private static void DismissFullScreen(bool onFinish)
	{
		DirectTap.CallStatic("dismissFullScreen", new object[] { onFinish });
	}

	#endregion

	//-----

	#region FinishScreen

	/***********************************************
	/ FinishScreen
	/***********************************************/
	
	
	/// <summary>
	/// A class that allows you to display a full-screen DirectTap advertising campaign for the finish screen.
	/// </summary>
	public class FinishScreen
	{
		private bool useListener = false;

		private bool noWait = false;

		//-----

		/// <summary>
		/// Initializes a new instance of the FinishScreen class.
		/// </summary>
		public FinishScreen()
		{
		}
		
		//-----
		
		/// <summary>
		/// Sets whether or not to use a listener. The defaut value is false.
		/// If you set useListener to true and the display has been called, you can get the display start event 
		/// (<see cref = "DirectTapPluginAndroid#onShow"/>), the display restriction event (<see cref = "DirectTapPluginAndroid#onShowNotPossible"/>) 
		/// and the dismiss event (<see cref = "DirectTapPluginAndroid#onDismiss"/>).
		/// </summary>
		/// <param name='useListener'>
		/// Whether or not to use a listener.
		/// </param>
		public DirectTapPluginAndroid.FinishScreen SetUseListener(bool useListener)
		{
			this.useListener = useListener;
			return this;
		}

		//-----
		
		/// <summary>
		/// Sets whether or not to force a display of FinishScreen. The defaut value is false.
		/// If you set noWait to true and the display is restricted for a short time, 
		/// a message is displayed to allow the user to know that the display is not possible 
		/// and you are still unable to display a FinishScreen.
		/// </summary>
		/// <param name='noWait'>
		/// Whether or not to force a display.
		/// </param>
		public DirectTapPluginAndroid.FinishScreen SetNoWait(bool noWait)
		{
			this.noWait = noWait;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// Displays or switches a DirectTap FinishScreen campaign to display. The FinishScreen campaigns     are prepared during browsing.
		/// If there is no campaign or if the campaign already presented, a message is displayed to allow the user to know that the display is not possible.
		/// If you set useListener to true, you can get the event when the display is possible and the event if the display is not possible.
		/// If you display a FinishScreen without downloading a campaign, you get this message: "No applications were prepared".
		/// </summary>
		public void Show()
		{
			DirectTapPluginAndroid.ShowFinishScreen(useListener, noWait);
		}
		
		//-----
		
		/// <summary>
		/// Dismisses a DirectTap FinishScreen.
		/// </summary>
		public static void Dismiss()
		{
			// true marks the FinishScreen context for the shared Java dismiss call.
			DirectTapPluginAndroid.DismissFullScreen(true);
		}
	}
	
	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------

	/***********************************************
	/ FinishScreen
	/***********************************************/
	
	private static void ShowFinishScreen(bool useListener, bool noWait) 
	{
		DirectTap.CallStatic("showFinishScreen", new object[] { useListener, noWait });
	}
	
	#endregion

	//-----

	#region Icon

	/***********************************************
	/ Icon
	/***********************************************/
	
	
	/// <summary>
	/// A class that allows you to display a square DirectTap ads.
	/// </summary>
	public class Icon
	{
		/// <summary>
		/// Each Icon instance has its own settings, so two Icon objects never share configuration.
		/// </summary>
		private DirectTapPluginAndroid.Config configuration = new DirectTapPluginAndroid.Config();

		//-----

		/// <summary>
		/// Initializes a new instance of the Icon class.
		/// </summary>
		public Icon()
		{
		}

		//-----
		
		/// <summary>
		/// The Icon orientation. You can specify the icon orientation with the 
		/// <see cref="DirectTapPluginAndroid#IconOrientationHorizontal"/> and  
		/// <see cref="DirectTapPluginAndroid#IconOrientationVertical"/> parameters.
		/// This parameter is ignored if the <see cref="DirectTapPluginAndroid#SetIconPosition"/> method is invoked.
		/// </summary>
		/// <param name='iconOrientation'>
		/// The orientation of the icon. Only the <see cref="DirectTapPluginAndroid#IconOrientationHorizontal"/> and  
		/// <see cref="DirectTapPluginAndroid#IconOrientationVertical"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.Icon SetIconOrientation(string iconOrientation)
		{
			this.configuration.iconOrientation = iconOrientation;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// The Icon position. You can specify the icon position with these parameters:
		/// <see cref="DirectTapPluginAndroid#IconPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottom"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionLeft"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionRight"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionTopLeft"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionTopRight"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottomLeft"/> and 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottomRight"/>. 
		/// If the User rotates the device, the icons will not move.
		/// </summary>
		/// <param name='iconPosition'>
		/// The position of the icon. Only the <see cref="DirectTapPluginAndroid#IconPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottom"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionLeft"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionRight"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionTopLeft"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionTopRight"/>, 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottomLeft"/> and 
		/// <see cref="DirectTapPluginAndroid#IconPositionBottomRight"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.Icon SetIconPosition(string iconPosition)
		{
			this.configuration.iconPosition = iconPosition;
			return this;
		}

		//-----

		/// <summary>
		/// The Icon size. 75, 100 and 125 are preset sizes.
		/// </summary>
		/// <param name='iconSize'>
		/// The size of the icon.
		/// </param>
		public DirectTapPluginAndroid.Icon SetIconSize(int iconSize)
		{
			this.configuration.iconSize = iconSize;
			return this;
		}

		//-----

		/// <summary>
		/// The number of icons displayed. The maximum number of icons is 20. 
		/// If you display more than 20 icons, you can get the top 20 icons.
		/// </summary>
		/// <param name='iconNumber'>
		/// The number of icons.
		/// </param>
		public DirectTapPluginAndroid.Icon SetIconNumber(int iconNumber)
		{
			this.configuration.iconNumber = iconNumber;
			return this;
		}

		//-----

		/// <summary>
		/// The display duration of an icon campaign. This value must be greater than 10000 (10 seconds).
		/// </summary>
		/// <param name='refreshTimeInterval'>
		/// The display duration in milliseconds.
		/// </param>
		public DirectTapPluginAndroid.Icon SetRefreshTimeInterval(long refreshTimeInterval)
		{
			// The value is in milliseconds, for example 10000 for 10 seconds. It is not checked
			// here, and 0 leaves the key out.
			this.configuration.refreshTimeInterval = refreshTimeInterval;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// Displays a DirectTap Icon campaign. The campaigns are prepared during browsing.
		/// If there is not necessary ad to display and available campaigns are in small quantity, 
		/// it will cause a small amount of internet communication.
		/// </summary>
		public void Show()
		{
			// The settings are converted at each Show, so later setter calls apply to the next
			// Show.
			DirectTapPluginAndroid.ShowIcon(configuration);
		}

		//-----
		
		/// <summary>
		/// Dismisses the DirectTap Icon display.
		/// Icon ads will disappear. If you called the <see cref="DirectTapPluginAndroid#Show"/> method , 
		/// you have to call this method if you dismissed the icon ads.
		/// </summary>
		public static void Dismiss()
		{
			// This is static and takes no settings. It acts on whatever icon display the Java side
			// currently holds.
			DirectTapPluginAndroid.DismissIcon();
		}

		//-----
		
		/// <summary>
		/// Changes the visibility of the DirectTap Icon campaign 
		/// Icon ads will disappear or appear. If you called the <see cref="DirectTapPluginAndroid#Show"/> method , 
		/// you have to call this method if you dismissed the icon ads.
		/// </summary>
		/// <param name='visible'>
		/// Whether or not to display the icon.
		/// </param>
		public static void MakeVisible(bool visible)
		{
			DirectTapPluginAndroid.MakeIconVisible(visible);
		}

		//-----
		
		/// <summary>
		/// Changes the position of the DirectTap Icon display. You must call this method if you displayed ads by calling the 
		/// method <see cref="DirectTapPluginAndroid#SetIconPosition"/>.
		/// </summary>
		public static void ChangePosition(string iconPosition)
		{
			// The position is passed straight to Java without the check ConvertToJSON applies, so
			// pass one of the quoted IconPosition constants.
			DirectTapPluginAndroid.ChangeIconPosition(iconPosition);
		}
		
		//-----
		
		/// <summary>
		/// Refreshes DirectTap Icon campaigns. The campaigns are prepared during browsing.
		/// If there are necessary ads to display, it will not cause any internet communication.
		/// You must execute this method to show new ads.
		/// </summary>
		public static void Refresh()
		{
			// This is static, so it refreshes the current icon display regardless of which Icon
			// object showed it.
			DirectTapPluginAndroid.RefreshIcon();
		}
	}
	
	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------

	/***********************************************
	/ Icon
	/***********************************************/
	
	private static void ShowIcon(DirectTapPluginAndroid.Config config) 
	{	
		string jsonConfig = null;
		if (config != null)
		{
			jsonConfig = config.ConvertToJSON();
		}
		DirectTap.CallStatic("showIcon", jsonConfig);
	}
	
	private static void DismissIcon() 
	{	
		 DirectTap.CallStatic("dismissIcon");
	}
	
	private static void MakeIconVisible(bool visible) 
	{	
		 DirectTap.CallStatic("makeIconVisible", visible);
	}
	
	private static void ChangeIconPosition(string iconPosition) 
	{	
		 DirectTap.CallStatic("changeIconPosition", iconPosition);
	}
	
	private static void RefreshIcon() {	
		 DirectTap.CallStatic("refreshIcon");
	}

	#endregion

	//-----

	#region Banner

	/***********************************************
	/ Banner
	/***********************************************/

	/// <summary>
	/// Base class for Banner, LargeBanner and LandscapeBanner.
	/// </summary>
	public abstract class BannerBase
	{
		private DirectTapPluginAndroid.Config configuration = new DirectTapPluginAndroid.Config();

		/// <summary>
		/// This initial value is always replaced by the constructor argument.
		/// </summary>
		private int typeBanner = TypeBanner;

		//-----		

		public BannerBase(int typeBanner) {
			this.typeBanner = typeBanner;
		}
		
		//-----
		
		/// <summary>
		/// Displays the banner with the width of the screen.
		/// </summary>
		/// <param name='bannerFitScreenWidth'>
		/// Whether or not to display with the width of the screen.
		/// </param>
		public DirectTapPluginAndroid.BannerBase SetBannerFitScreenWidth(bool bannerFitScreenWidth)
		{
			// Only true is sent. Setting false is the same as not calling this method.
			this.configuration.bannerFitScreenWidth = bannerFitScreenWidth;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// The Banner position. You can specify the Banner position with these parameters:
		/// <see cref="DirectTapPluginAndroid#BannerPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid#BannerPositionBottom"/>. 
		/// </summary>
		/// <param name='bannerPosition'>
		/// The position of the Banner. Only the <see cref="DirectTapPluginAndroid#BannerPositionTop"/>, 
		/// <see cref="DirectTapPluginAndroid#BannerPositionBottom"/> constants are valid.
		/// </param>
		public DirectTapPluginAndroid.BannerBase SetBannerPosition(string bannerPosition)
		{
			// This value is not filtered when the settings are built, so it must be
			// BannerPositionTop or BannerPositionBottom exactly.
			this.configuration.bannerPosition = bannerPosition;
			return this;
		}
		
		//-----

		/// <summary>
		/// The display duration of a Banner campaign. This value must be greater than or equal to 10000 (10 seconds).
		/// </summary>
		/// <param name='refreshTimeInterval'>
		/// The display duration in milliseconds.
		/// </param>
		public DirectTapPluginAndroid.BannerBase SetRefreshTimeInterval(long refreshTimeInterval)
		{
			// The value is in milliseconds and is not checked here. 0 leaves the key out.
			this.configuration.refreshTimeInterval = refreshTimeInterval;
			return this;
		}

		//-----
		
		/// <summary>
		/// Displays a DirectTap Banner campaign.
		/// If there is not necessary ad to display and available campaigns are in small quantity, 
		/// it will cause a small amount of internet communication.
		/// </summary>
		public void Show()
		{
			// The banner type passed here chooses which banner Java shows. It must be the code
			// this instance was constructed with.
			DirectTapPluginAndroid.ShowBanner(typeBanner, configuration);
		}
	}
	
	/// <summary>
	/// A class that allows you to display a DirectTap Banner of standard size.
	/// </summary>
	public class Banner : BannerBase
	{
		public Banner() : base(TypeBanner)
		{
		}

		//-----
		
		/// <summary>
		/// Dismisses the DirectTap Banner display.
		/// </summary>
		public static void Dismiss()
		{
			// The static banner methods identify the banner only by its type code, not by
			// instance.
			DirectTapPluginAndroid.DismissBanner(TypeBanner);
		}
		
		//-----
		
		/// <summary>
		/// Changes the visibility of the DirectTap Banner campaign.
		/// Banner ads will disappear or appear. 
		/// If you have called the <see cref="DirectTapPluginAndroid#Show"/> method, this method must be called 
		/// if you dismissed the banner with the method DirectTapPluginAndroid.Banner.Dismiss(); 
		/// (when display duration reaches zero for example). If not ads will be re-display 
		/// be loaded on next call to show banner method call (e.g., Banner.Show() );
		/// </summary>
		/// <param name='visible'>
		/// Whether or not to display the Banner.
		/// </param>
		public static void MakeVisible(bool visible)
		{
			DirectTapPluginAndroid.MakeBannerVisible(TypeBanner, visible);
		}
		
		//-----
		
		/// <summary>
		/// Changes the position of the DirectTap Banner campaign. You must call this method if you displayed ads by calling the 
		/// method <see cref="DirectTapPluginAndroid#SetBannerPosition"/>.
		/// </summary>
		public static void ChangePosition(string bannerPosition)
		{
			// The position is passed to Java as given, without the check used for icons.
			DirectTapPluginAndroid.ChangeBannerPosition(TypeBanner, bannerPosition);
		}

		//-----
		
		/// <summary>
		/// Refreshes the DirectTap Banner campaign. The campaigns are prepared during browsing.
		/// If there are necessary ads to display, it will not cause any internet communication.
		/// You must execute this method to show new ads.
		/// </summary>
		public static void Refresh()
		{
			DirectTapPluginAndroid.RefreshBanner(TypeBanner);
		}
	}
	
	/// <summary>
	/// A class that allows you to display a DirectTap Banner of large size.
	/// </summary>
	public class LargeBanner : BannerBase
	{
		public LargeBanner() : base(TypeLargeBanner) {
		}

		//-----

		/// <summary>
		/// Dismisses the DirectTap LargeBanner display.
		/// </summary>
		public static void Dismiss()
		{
			DirectTapPluginAndroid.DismissBanner(TypeLargeBanner);
		}
		
		//-----
		
		/// <summary>
		/// Changes the visibility of the DirectTap LargeBanner campaign.
		/// Banner ads will disappear or appear. 
		/// If you have called the <see cref="DirectTapPluginAndroid#Show"/> method, this method must be called 
		/// if you dismissed the banner with the method DirectTapPluginAndroid.Banner.Dismiss(); 
		/// (when display duration reaches zero for example). If not ads will be re-display 
		/// be loaded on next call to show banner method call (e.g., Banner.Show() );
		/// </summary>
		/// <param name='visible'>
		/// Whether or not to display the LargeBanner.
		/// </param>
		public static void MakeVisible(bool visible)
		{
			DirectTapPluginAndroid.MakeBannerVisible(TypeLargeBanner, visible);
		}
		
		//-----
		
		/// <summary>
		/// Changes the position of the DirectTap LargeBanner campaign. You must call this method if you displayed ads by calling the 
		/// method <see cref="DirectTapPluginAndroid#SetBannerPosition"/>.
		/// </summary>
		public static void ChangePosition(string bannerPosition)
		{
			DirectTapPluginAndroid.ChangeBannerPosition(TypeLargeBanner, bannerPosition);
		}

		//-----
		
		/// <summary>
		/// Refreshes the DirectTap LargeBanner campaign. The campaigns are prepared during browsing.
		/// If there are necessary ads to display, it will not cause any internet communication.
		/// You must execute this method to show new ads.
		/// </summary>
		public static void Refresh()
		{
			DirectTapPluginAndroid.RefreshBanner(TypeLargeBanner);
		}
	}
	
	/// <summary>
	/// A class that allows you to display a DirectTap Banner of landscape size.
	/// </summary>
	public class LandscapeBanner : BannerBase
	{
		public LandscapeBanner() : base(TypeLandscapeBanner) {
		}

		//-----
		
		/// <summary>
		/// Dismisses the DirectTap LandscapeBanner display.
		/// </summary>
		public static void Dismiss()
		{
			DirectTapPluginAndroid.DismissBanner(TypeLandscapeBanner);
		}
		
		//-----
		
		/// <summary>
		/// Changes the visibility of the DirectTap LandscapeBanner campaign.
		/// Banner ads will disappear or appear. 
		/// If you have called the <see cref="DirectTapPluginAndroid#Show"/> method, this method must be called 
		/// if you dismissed the banner with the method DirectTapPluginAndroid.LandscapeBanner.Dismiss(); 
		/// (when display duration reaches zero for example). If not ads will be re-display 
		/// be loaded on next call to show banner method call (e.g., LandscapeBanner.Show() );
		/// </summary>
		/// <param name='visible'>
		/// Whether or not to display the LandscapeBanner.
		/// </param>
		public static void MakeVisible(bool visible)
		{
			DirectTapPluginAndroid.MakeBannerVisible(TypeLandscapeBanner, visible);
		}
		
		//-----
		
		/// <summary>
		/// Changes the position of the DirectTap LandscapeBanner campaign. 
		/// You must call this method if you displayed ads by calling the method 
		/// <see cref="DirectTapPluginAndroid#SetBannerPosition"/>.
		/// </summary>
		public static void ChangePosition(string bannerPosition)
		{
			DirectTapPluginAndroid.ChangeBannerPosition(TypeLandscapeBanner, bannerPosition);
		}

		//-----
		
		/// <summary>
		/// Refreshes the DirectTap LandscapeBanner campaign. The campaigns are prepared during browsing.
		/// If there are necessary ads to display, it will not cause any internet communication.
		/// You must execute this method to show new ads.
		/// </summary>
		public static void Refresh()
		{
			DirectTapPluginAndroid.RefreshBanner(TypeLandscapeBanner);
		}
	}

	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------
	
	/***********************************************
	/ Banner
	/***********************************************/
	
	private static void ShowBanner(int typeBanner, DirectTapPluginAndroid.Config config) 
	{
		string jsonConfig = null;
		if (config != null)
		{
			jsonConfig = config.ConvertToJSON();
		}
		// The argument order must match the Java showBanner method: type code, settings text.
		DirectTap.CallStatic("showBanner", new object[] { typeBanner, jsonConfig });
	}
	
	private static void DismissBanner(int typeBanner) 
	{
		DirectTap.CallStatic("dismissBanner", typeBanner);
	}
	
	private static void MakeBannerVisible(int typeBanner, bool visible) 
	{
		DirectTap.CallStatic("makeBannerVisible", new object[] { typeBanner, visible });
	}
	
	private static void ChangeBannerPosition(int typeBanner, string bannerPosition)
	{
		// The argument order must match the Java changeBannerPosition method: type code, position.
		DirectTap.CallStatic("changeBannerPosition", new object[] { typeBanner, bannerPosition });
	}
	
	private static void RefreshBanner(int typeBanner) 
	{
		DirectTap.CallStatic("refreshBanner", typeBanner);
	}

	#endregion

	//-----

	#region Get

	/***********************************************
	/ Get
	/***********************************************/
	
	
	/// <summary>
	/// Ads type icon.
	/// </summary>
	public abstract class Ads
	{
		/// <summary>
		/// This is replaced with a fresh Config in the constructor, so Get never sees null.
		/// </summary>
		private DirectTapPluginAndroid.Config configuration = null;

		private int typeAds = TypeAdsIcon;

		//-----
		
		public Ads(int typeAds) {
			this.configuration = new DirectTapPluginAndroid.Config();
			this.typeAds = typeAds;
			this.typeAds = typeAds;
		}

		//-----
		
		/// <summary>
		/// Sets the number of ads. If you don't call this method, the default value is 10.
		/// </summary>
		/// <param name='adNumber'>
		/// The number of ads must be greater or equal to 1 and less or equal to 20, 
		/// otherwise this parameter will be ignored.
		/// </param>
		public DirectTapPluginAndroid.Ads SetAdNumber(int adNumber)
		{
			// 0 leaves the key out. Other values are sent unchanged, including ones outside 1 to
			// 20.
			configuration.adNumber = adNumber;
			return this;
		}
		
		//-----
		
		/// <summary>
		/// Obtains a DirectTap Ads campaign.
		/// </summary>
		public void Get() 
		{
			// The result does not come back from this call. It arrives later through onReceiveAds
			// or onFailedToReceiveAds.
			DirectTapPluginAndroid.Get(typeAds, configuration);
		}
	}

	/// <summary>
	/// A class that allows you to get a square DirectTap ads for use with a Custom user interface.
	/// </summary>
	public class AdsIcon : Ads
	{
		public AdsIcon() : base(TypeAdsIcon) {
		}
	}
	
	/// <summary>
	/// A class that allows you to get a DirectTap ads of rectangle size for use with a Custom user interface.
	/// </summary>
	public class AdsRectangle : Ads
	{
		public AdsRectangle() : base(TypeAdsRectangle) {
		}
	}
	
	/// <summary>
	/// A class that allows you to get a DirectTap ads of standard banner size for use with a Custom user interface.
	/// </summary>
	public class AdsBanner : Ads
	{
		public AdsBanner() : base(TypeAdsBanner) {
		}
	}
	
	/// <summary>
	/// A class that allows you to get a DirectTap ads of large banner size for use with a Custom user interface.
	/// </summary>
	public class AdsLargeBanner : Ads
	{
		public AdsLargeBanner() : base(TypeAdsLargeBanner) {
		}
	}
	
	/// <summary>
	/// A class that allows you to get a DirectTap ads of landscape banner size for use with a Custom user interface.
	/// </summary>
	public class AdsLandscapeBanner : Ads
	{
		public AdsLandscapeBanner() : base(TypeAdsLandscapeBanner) {
		}
	}

	//-----------------------------------------------------------------
	//     ブロック固有メソッド
	//-----------------------------------------------------------------
	
	/***********************************************
	/ Get
	/***********************************************/
	
	private static void Get(int typeAds, DirectTapPluginAndroid.Config config)
	{
		string jsonConfig = null;
		if (config != null)
		{
			jsonConfig = config.ConvertToJSON();
		}
		// The argument order must match the Java getAds method: type code, settings text.
		DirectTap.CallStatic("getAds", new object[] { typeAds, jsonConfig });
	}

	#endregion

	//-----

	//-----------------------------------------------------------------
	//     ブロック固有内部クラス
	//-----------------------------------------------------------------

	/***********************************************
	/ DirectTapAd
	/***********************************************/
	
	/// <summary>
	/// A class that represents a DirectTap ad.
	/// </summary>
	public class DirectTapAd
	{
		/// <summary>
		/// CampaignId, DownloadUrl, CampaignType, Data and ImpressionId are kept only so that Tap
		/// can hand them back to Java.
		/// </summary>
		private readonly int CampaignId = -1;
		
		private readonly string DownloadUrl = null;
		
		private readonly int CampaignType = 0;
		
		private readonly string Data = null;
		
		private readonly string ImpressionId = null;
		
		public readonly string Name = null;
		
		public readonly string Description = null;
		
		public readonly string Category = null;
		
		public readonly string PackageName = null;
		
		public readonly string ImageUrl = null;
		
		public readonly string Rating = null;
		
		public readonly string RatingImageUrl = null;
		
		public readonly List<string> ScreenShotUrlList = null;

		//-----

		public DirectTapAd(AndroidJavaObject androidDirectTapAd)
		{
			// Each getter is a separate call into the Java object. The method names must match the
			// Java ad class.
			this.CampaignId = androidDirectTapAd.Call<int>("getCampaignId");
			
			this.DownloadUrl = androidDirectTapAd.Call<string>("getDownloadUrl");
			
			this.CampaignType = androidDirectTapAd.Call<int>("getCampaignType");
			
			this.Data = androidDirectTapAd.Call<string>("getData");
			
			this.ImpressionId = androidDirectTapAd.Call<string>("getImpressionId");
			
			this.Name = androidDirectTapAd.Call<string>("getName");
			
			this.Description = androidDirectTapAd.Call<string>("getDescription");
			
			this.Category = androidDirectTapAd.Call<string>("getCategory");
			
			this.PackageName = androidDirectTapAd.Call<string>("getPackageName");
			
			this.ImageUrl = androidDirectTapAd.Call<string>("getImageUrl");
			
			this.Rating = androidDirectTapAd.Call<string>("getRating");
			
			this.RatingImageUrl = androidDirectTapAd.Call<string>("getRatingImageUrl");
			
			this.ScreenShotUrlList = new List<string>();
			// The screenshot list is read through size and get by index. It is disposed here, but
			// the ad object passed in is not, because the caller owns and releases it.
			AndroidJavaObject list = androidDirectTapAd.Call<AndroidJavaObject>("getListScreenShotsUrl");
			int length = list.Call<int>("size");
			for (int i = 0; i < length; i++) 
			{
				this.ScreenShotUrlList.Add(list.Call<string>("get", i));
			}
			list.Dispose();
		}
		
		//-----
		
		/// <summary>
		/// Taps this DirectTap ad.
		/// </summary>
		public void Tap() {
			
			// The argument order must match the Java tapAds signature: url, campaign id, package
			// name, impression id, campaign type, data.
			DirectTap.CallStatic(
				"tapAds",
				this.DownloadUrl,
				this.CampaignId,
				this.PackageName,
				this.ImpressionId,
				this.CampaignType,
				this.Data
			);
		}
	}

	//-----------------------------------------------------------------
	//     ブロック固有クラス
	//-----------------------------------------------------------------

	/***********************************************
	/ Config
	/***********************************************/
	
	protected class Config
	{
		/// <summary>
		/// The single quotes are part of each key, so they must not be added again when
		/// concatenating.
		/// </summary>
		protected const string JsonKeyFullScreenOrientation = "'fullscreenOrientation'";
		
		protected const string JsonKeyIconOrientation = "'iconOrientation'";
		
		protected const string JsonKeyIconPosition = "'iconPosition'";
		
		protected const string JsonKeyIconSize = "'iconSize'";
		
		protected const string JsonKeyIconNumber = "'iconNumber'";
		
		protected const string JsonKeyBannerPosition = "'bannerPosition'";
		
		protected const string JsonKeyBannerFitScreenWidth = "'bannerFitScreenWidth'";
		
		protected const string JsonKeyRefreshTimeInterval = "'refreshTimeInterval'";
		
		protected const string JsonKeyAdNumber = "'adNumber'";

		/// <summary>
		/// 0, null and false are the "not set" markers that ConvertToJSON skips. Because of this,
		/// an explicit 0 cannot be sent for any numeric setting.
		/// </summary>
		public int fullScreenOrientation = 0;
		
		public string iconOrientation = null;

		public string iconPosition = null;

		public int iconNumber = 0;

		public int iconSize = 0;

		public string bannerPosition = null;

		public bool bannerFitScreenWidth = false;

		public long refreshTimeInterval = 0;

		public int adNumber = 0;

		/// <summary>
		/// Builds the settings text handed to the Java side. Keys and string values already carry
		/// their single quotes, so the result uses single quotes throughout. For example,
		/// iconNumber 5 and iconSize 100 give "{'iconNumber':5, 'iconSize':100}". If nothing is
		/// set, the result is an empty string rather than "{}".
		/// </summary>
		public string ConvertToJSON()
		{
			// This stays empty when no field is set. Callers pass that empty string to Java, not
			// null.
			string jsonConfig = string.Empty;
			// Every field treats 0, null or false as "not set", so any non-default field opens the
			// braces. If only rejected values are set, such as fullScreenOrientation 7 or an
			// unquoted "top", the braces still open and the result is "{}".
			if (this.fullScreenOrientation != 0
			    || this.iconOrientation != null
			    || this.iconPosition != null
			    || this.iconNumber != 0
			    || this.iconSize != 0
			    || this.bannerPosition != null
			    || this.bannerFitScreenWidth
			    || this.refreshTimeInterval != 0
			    || this.adNumber != 0) 
			{
				jsonConfig = jsonConfig + "{";
				// Only 1, 2 and 3 are written. Any other value, including the default 0, leaves
				// the key out.
				if (this.fullScreenOrientation == DirectTapPluginAndroid.FullScreenOrientationAuto
				    || this.fullScreenOrientation == DirectTapPluginAndroid.FullScreenOrientationPortrait
				    || this.fullScreenOrientation == DirectTapPluginAndroid.FullScreenOrientationLandscape)
				{
					jsonConfig = jsonConfig + JsonKeyFullScreenOrientation + ":" + this.fullScreenOrientation;
				}
				if (this.iconOrientation != null) {
					if (this.iconOrientation.Equals(DirectTapPluginAndroid.IconOrientationHorizontal) 
					    || this.iconOrientation.Equals(DirectTapPluginAndroid.IconOrientationVertical)) 
					{
						// Length <= 1 means only "{" has been written so far, so the first entry
						// gets no leading ", " and each later one does. This check has to stay on
						// every entry, because any of them can be first.
						jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyIconOrientation + ":" + this.iconOrientation;
					}
				}
				if (this.iconPosition != null) {
					string[] validPositions = new string[] {
						DirectTapPluginAndroid.IconPositionTop,
						DirectTapPluginAndroid.IconPositionBottom,
						DirectTapPluginAndroid.IconPositionLeft,
						DirectTapPluginAndroid.IconPositionRight,
						DirectTapPluginAndroid.IconPositionTopLeft,
						DirectTapPluginAndroid.IconPositionTopRight,
						DirectTapPluginAndroid.IconPositionBottomLeft,
						DirectTapPluginAndroid.IconPositionBottomRight
					};
					// Contains on a string array uses case-sensitive ordinal equality. Only the
					// exact constant text, quotes included, passes; "'Top'" or "top" is dropped
					// silently.
					if (validPositions.Contains(this.iconPosition)) {
						jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyIconPosition + ":" + this.iconPosition;
					}
				}
				if (this.iconNumber != 0) {
					// Key order in the output is fixed by the order of these blocks (orientation,
					// position, number, size, banner position, fit width, interval, ad number),
					// not by the order the setters were called.
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyIconNumber + ":" + this.iconNumber;
				}
				if (this.iconSize != 0) {
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyIconSize + ":" + this.iconSize;
				}
				if (this.bannerPosition != null) {
					// Unlike the icon values, bannerPosition is not checked against the constants
					// here. Whatever string is set is written verbatim, so it must already be one
					// of the quoted BannerPosition constants.
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyBannerPosition + ":" + this.bannerPosition;
				}
				if (this.bannerFitScreenWidth) {
					// The value is written as the quoted text 'true', not a bare boolean. False is
					// never written, so false and "not set" look the same.
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyBannerFitScreenWidth + ":" + "'true'";
				}
				if (this.refreshTimeInterval != 0) {
					// The value is written in milliseconds as a plain decimal number. For example,
					// 15000 becomes 'refreshTimeInterval':15000.
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyRefreshTimeInterval + ":" + this.refreshTimeInterval;
				}
				if (this.adNumber != 0) {
					jsonConfig = jsonConfig + (jsonConfig.Length <= 1 ? string.Empty : ", ") + JsonKeyAdNumber + ":" + this.adNumber;
				}
				jsonConfig = jsonConfig + "}";
			}
			return jsonConfig;
		}
	}

	//-----------------------------------------------------------------
	//     イベント
	//-----------------------------------------------------------------

	/// <summary>
	/// The DirectTap Event. <see cref="DirectTapPluginAndroid"/> executes this method when the display process starts.
	/// </summary>
	public static event System.Action onStartWaiting;

	/// <summary>
	/// The DirectTap Event. This event is invokes when the FullScreen or FinishScreen campaign 
	/// on loadCampaign displayed.
	/// </summary>
	public static event System.Action onShow;

	/// <summary>
	/// The DirectTap Event. This event is invokes when the display of the FullScreen 
	/// or FinishScreen campaign is not possible.
	/// </summary>
	public static event System.Action<int> onShowNotPossible;
	
	/// <summary>
	/// The DirectTap Event. This event is invokes when the display process is complete.
	/// </summary>
	public static event System.Action<int> onDismiss;

	/// <summary>
	/// The DirectTap Event. This event is invokes when a list of DirectTap ads receive.
	/// </summary>
	public static event System.Action<List<DirectTapAd>> onReceiveAds;

	/// <summary>
	/// The DirectTap Event. This event is invokes when we failed to receive a list of DirectTap ads receive.
	/// </summary>
	public static event System.Action<int> onFailedToReceiveAds;
	
	/// <summary>
	/// Decides whether the application quits when the display of the FinishScreen campaign 
	/// is not possible. The application quits if this is not set.
	/// </summary>
	public static System.Func<int, bool> isQuitOnShowNotPossible;

	//-----

	// Android only
	private void Awake()
	{
	
		// Registration only happens on an Android device. In the editor or on other platforms, the
		// object keeps its name, no handler is registered, and no callbacks arrive.
		if (Application.platform == RuntimePlatform.Android 
		    && !Application.isEditor) 
		{
			// The Java side is given this object's name and delivers callbacks to it by name. The
			// name becomes the class name, and the DirectTapListener* methods below must keep
			// their names and single string parameter.
			this.gameObject.name = this.GetType().ToString();
		    SetCallbackHandler(this.gameObject.name);
	    	Debug.Log("DIRECTTAP_UNITY Wrapper sends message to " + this.gameObject.name);
			// This keeps the callback receiver alive across scene loads, so the name registered
			// above keeps pointing at a live object.
			DontDestroyOnLoad(this);
		}
	}
	
	/// <summary>
	/// The Java class is created lazily on first use and then cached in the static field for the
	/// rest of the process.
	/// </summary>
	private static AndroidJavaClass DirectTap {
		get {
			if (directTap == null)
			{
				Debug.Log("DIRECTTAP_UNITY Loading DirectTap Unity wrapper");
				// This name must match the Java wrapper class shipped in the Android plugin.
				directTap = new AndroidJavaClass("com.directtap.UnityWrapper");
			}
			return directTap;
		}
	}
	
	private static void SetCallbackHandler(string handlerName) {
		DirectTap.CallStatic("setHandlerName", handlerName);
	}

	//-----

	public void DirectTapListenerOnStartWaiting() {
		// This method is invoked by name from the Java side. Renaming it stops the callback.
		if (onStartWaiting != null) {
			onStartWaiting();
		}
	}

	public void DirectTapListenerOnShow() {
		if (onShow != null) {
			onShow();
		}
	}

	/// <summary>
	/// This is the FinishScreen variant. It fires onShowNotPossible like the normal handler, then
	/// decides whether to quit the application.
	/// </summary>
	public void DirectTapListenerOnShowNotPossibleOnFinish(string cause) {
		Debug.Log("DIRECTTAP_UNITY Wrapper called onShowNotPossible in finish context : cause [" + cause + "]");
		if (onShowNotPossible != null) {
			// A cause that is not a number falls back to ShowErrorNoApplication (0). A null cause
			// also gives 0, because Convert.ToInt32 returns 0 for a null string.
			int causeCode = DirectTapPluginAndroid.ShowErrorNoApplication;
			try {
				causeCode = Convert.ToInt32(cause);
			}
			catch {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
			onShowNotPossible(causeCode);
		}
		// The default is to quit. Only a callback that returns false keeps the application
		// running.
		bool doQuit = true;
		if (isQuitOnShowNotPossible != null) {
			try {
				// The cause is parsed again here, separately from the event above. If the text is
				// not a number or the callback throws, doQuit stays true and the application
				// quits. With several delegates combined, only the last one's return value counts.
				doQuit = isQuitOnShowNotPossible(Convert.ToInt32(cause));
			}
			catch {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
		}
		if (doQuit) {
			// On Android this ends the application, so no code after the FinishScreen request
			// runs.
			Application.Quit();
		}
	}

	/// <summary>
	/// Unlike the finish variant, this never quits. It only reports the cause.
	/// </summary>
	public void DirectTapListenerOnShowNotPossible(string cause) {
		if (onShowNotPossible != null) {
			int causeCode = DirectTapPluginAndroid.ShowErrorNoApplication;
			try {
				causeCode = Convert.ToInt32(cause);
			}
			catch {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
			onShowNotPossible(causeCode);
		}
	}

	public void DirectTapListenerOnDismiss(string cause) {
		if (onDismiss != null) {
			// The fallback for an unreadable cause here is DismissCloseButton (1), not 0 as in the
			// other handlers.
			int causeCode = DirectTapPluginAndroid.DismissCloseButton;
			try {
				causeCode = Convert.ToInt32(cause);
			}
			catch {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
			onDismiss(causeCode);
		}
	}

	/// <summary>
	/// The JSON is only parsed when someone is subscribed. Otherwise the received ads are dropped.
	/// </summary>
	public void DirectTapListenerOnReceiveAds(string dtAdsJsonString) {
		if (onReceiveAds != null) {
			// Parsing is done by the Java wrapper, and the Java list is read back one element at a
			// time.
			AndroidJavaObject arrayList = DirectTapPluginAndroid.DirectTap.CallStatic<AndroidJavaObject>("buildListAdFromJson", dtAdsJsonString);
			int length = arrayList.Call<int>("size");
			List<DirectTapPluginAndroid.DirectTapAd> result = new List<DirectTapPluginAndroid.DirectTapAd>();
			for (int i = 0; i < length; i++) {
				AndroidJavaObject androidDirectTapAd = arrayList.Call<AndroidJavaObject>("get", i);
				DirectTapAd ad = new DirectTapAd(androidDirectTapAd);
				// The Java element can be released immediately, because DirectTapAd copies every
				// value into C# fields in its constructor and keeps no reference to it.
				androidDirectTapAd.Dispose();
				result.Add(ad);
			}
			arrayList.Dispose();
			// Subscribers get a complete list, which is empty when Java reports size 0.
			onReceiveAds(result);
		}
	}

	public void DirectTapListenerOnFailedToReceiveAds(string cause) {
		if (onFailedToReceiveAds != null) {
			// An unreadable cause falls back to GetErrorNoApplication (0).
			int causeCode = DirectTapPluginAndroid.GetErrorNoApplication;
			try {
				causeCode = Convert.ToInt32(cause);
			}
			catch {
				Debug.Log("DIRECTTAP_UNITY Wrapper sends an incorrect cause [" + cause + "]");
			}
			onFailedToReceiveAds(causeCode);
		}
	}
}
