/*
 * Connects the game to a native Android notice library by calling static methods on a Java wrapper
 * class, and turns the library's callbacks into C# events. On an Android device, Awake renames
 * this object to the type name and registers that name with the wrapper, so native code can send
 * callback messages to this object by name. The object is also kept across scene loads. The static
 * Start, Show and Dismiss methods pass their arguments in order to Java methods of the same name,
 * and the wrapper class is loaded the first time any of them is called. The callback methods
 * receive causes as strings, parse them to ints with a fallback, and raise the matching event.
 * PreludeConfig turns layout options into the string handed to showPrelude.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Runtime.CompilerServices;

// Should be used with (any) compatible version of Exchanger sdk

public class ExchangerPluginAndroid : MonoBehaviour
{
    // Orientations for notices
    public const int OrientationAuto = 1;
    public const int OrientationPortrait = 2;
    public const int OrientationLandscape = 3;
    // Dismissal cause for notices
    public const int ShowErrorNoApplication = 0;
    /// <summary>
    /// ShowError and ShowNotice values are the cause codes passed to onShowNotPossible. The Dismiss
    /// values below are passed to onDismiss. The two sets reuse 0 to 3, so a code only has meaning
    /// together with the event that delivered it.
    /// </summary>
    public const int ShowErrorGUI = 1;
    public const int ShowNoticeAppliAllInstalled = 2;
    public const int ShowNoticeNotLoaded = 3;
    /// <summary>
    /// Dismiss causes delivered through onDismiss. A cause string the callback cannot parse is
    /// reported as DismissCloseButton.
    /// </summary>
    public const int DismissBackButton = 0;
    public const int DismissCloseButton = 1;
    public const int DismissFinishButton = 2;
    public const int DismissOutside = 3;
    public const int DismissOpenUrl = 4;
    public const int DismissDownload = 5;
    public const int DismissMethodCall = 6;

    // Wrapper of unity extension
    static AndroidJavaClass exchanger;

    // Callback
    public static event Action onStartWaiting;
    public static event Action onShow;
    public static event Action<int> onShowNotPossible;
    public static event Action<int> onDismiss;

    /// <summary>
    /// Read only by the finish-context callback. It gets the parsed cause code and returns whether
    /// the app should quit. When it is unset, the app quits.
    /// </summary>
    public static Func<int, bool> isQuitOnShowNotPossible;

    /// <summary>
    /// Every static call reaches Java through this property, so the first call of any kind (Start,
    /// Show and so on, or Awake's handler registration) creates the class wrapper. Later calls
    /// reuse the cached instance.
    /// </summary>
    static AndroidJavaClass Exchanger
    {
        get
        {
            if (exchanger == null)
            {
                Debug.Log("EXCHANGER_UNITY Loading Exchanger Unity wrapper");
                // Binds to the native wrapper by its fully qualified Java class name. That name
                // must match the class shipped in the Android plugin, or every call through this
                // property fails.
                exchanger = new AndroidJavaClass("com.metaps.UnityWrapper");
            }
            return exchanger;
        }
    }

    void Awake()
    {
        // The handler is registered only on a real Android device. In the editor, Awake leaves the
        // object untouched.
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            // This script is attached to unity system gameobject using send notification
            gameObject.name = GetType().ToString();

            // Passes the new object name to the native side as the message target. If the object
            // is renamed afterwards, callbacks stop arriving.
            SetCallbackHandler(gameObject.name);

            Debug.Log("EXCHANGER_UNITY Wrapper sends message to " + gameObject.name);

            // Passing the component keeps its whole root GameObject alive across scene loads, so
            // the message target that native code addresses by name still exists after scene
            // changes.
            DontDestroyOnLoad(this);
        }
    }

    static void SetCallbackHandler(string handlerName)
    {
        Exchanger.CallStatic("setHandlerName", new object[] { handlerName });
    }

    // applicationCode: Application key for operation on server
    // orientation: Screen orientation for showing notices
    public static void Start(string applicationCode, int orientation, bool testMode)
    {
        // The three values reach the Java start method in this order. The orientation is expected
        // to be one of the Orientation constants above.
        Exchanger.CallStatic("start", new object[] { applicationCode, orientation, testMode });
    }

    // Showing fullscreen notice
    // useListener: if false, ignore all EventListeners
    // nowait : fullscreen notice will be shown immediatly, and not in the next Activity.onResume 
    public static void ShowFullScreen(bool useListener, bool noWait)
    {
        // The two flags are boxed and passed positionally, so their order must match the Java
        // method's parameters.
        Exchanger.CallStatic("showFullScreen", new object[] { useListener, noWait });
    }

    // Dismissing fullscreen notice (if shown)
    public static void DismissFullScreen()
    {
        Exchanger.CallStatic("dismissFullScreen");
    }


    // Showing finish notice
    // useListener: if false, ignore all EventListeners
    // nowait : finish notice will be shown immediatly, and not in the next Activity.onResume 
    public static void ShowFinishScreen(bool useListener, bool noWait)
    {
        Exchanger.CallStatic("showFinishScreen", new object[] { useListener, noWait });
    }

    // Dismissing finish notice (if shown)
    public static void DismissFinishScreen()
    {
        Exchanger.CallStatic("dismissFinishScreen");
    }


    // Showing prelude notice
    // useListener: if false, ignore all EventListeners
    public static void ShowPrelude(bool useListener, PreludeConfig config)
    {
        // With no config, null is passed through to Java. A config with default fields still
        // produces "{}" rather than null or an empty string.
        string uiConfig = null;
        if (config != null)
        {
            uiConfig = config.ConvertToJSON();
        }
        Exchanger.CallStatic("showPrelude", new object[] { useListener, uiConfig });
    }

    // Dismissing prelude notice (if shown)
    public static void DismissPrelude()
    {
        Exchanger.CallStatic("dismissPrelude");
    }


    // callback function called by native plugin

    public void ExchangerListenerOnStartWaiting()
    {
        Debug.Log("EXCHANGER_UNITY Wrapper called onStartWaiting");

        // The null check is needed because an event with no subscribers is null, and invoking it
        // would throw.
        if (onStartWaiting != null) onStartWaiting();
    }

    public void ExchangerListenerOnShow()
    {
        Debug.Log("EXCHANGER_UNITY Wrapper called onShow");

        if (onShow != null) onShow();
    }

    public void ExchangerListenerOnShowNotPossible(string cause)
    {
        Debug.Log("EXCHANGER_UNITY Wrapper called onShowNotPossible : cause [" + cause + "]");
        if (onShowNotPossible != null)
        {
            // The default is used when the cause cannot be parsed. For example, "3" gives
            // ShowNoticeNotLoaded, while "abc" falls back to 0, ShowErrorNoApplication.
            int causeCode = ShowErrorNoApplication;
            try
            {
                // Convert.ToInt32 returns 0 for a null string. Text that is not a number, or is
                // out of range, throws, and the empty catch absorbs it.
                causeCode = Convert.ToInt32(cause);
            }
            catch
            {
                Debug.Log("EXCHANGER_UNITY Wrapper sends an incorrect cause [" + cause + "]");
            }
            onShowNotPossible(causeCode);
        }
    }

    // callback function called by native plugin
    public void ExchangerListenerOnShowNotPossibleOnFinish(string cause)
    {
        Debug.Log("EXCHANGER_UNITY Wrapper called onShowNotPossible in finish context : cause [" + cause + "]");
        if (onShowNotPossible != null)
        {
            int causeCode = ShowErrorNoApplication;
            try
            {
                causeCode = Convert.ToInt32(cause);
            }
            catch
            {
                Debug.Log("EXCHANGER_UNITY Wrapper sends an incorrect cause [" + cause + "]");
            }
            onShowNotPossible(causeCode);
        }

        // Quitting is the default. The app stays open only if the predicate runs successfully and
        // returns false.
        bool quitOnShowNotPossible = true;

        if (isQuitOnShowNotPossible != null)
        {
            try
            {
                // The cause is parsed again here. If parsing fails or the predicate throws, the
                // catch leaves quitOnShowNotPossible as true and the app quits.
                quitOnShowNotPossible = isQuitOnShowNotPossible(Convert.ToInt32(cause));
            }
            catch
            {
                Debug.Log("EXCHANGER_UNITY Wrapper sends an incorrect cause [" + cause + "]");
            }
        }

        if (quitOnShowNotPossible)
        {
            // Runs after onShowNotPossible has been raised, so subscribers see the cause before
            // the quit request.
            Application.Quit();
        }
    }

    public void ExchangerListenerOnDismiss(string cause)
    {
        Debug.Log("EXCHANGER_UNITY Wrapper called onDismiss : cause [" + cause + "]");
        if (onDismiss != null)
        {
            // The fallback differs from the show callbacks: an unparsable dismissal cause is
            // reported as DismissCloseButton (1).
            int causeCode = DismissCloseButton;
            try
            {
                causeCode = Convert.ToInt32(cause);
            }
            catch
            {
                Debug.Log("EXCHANGER_UNITY Wrapper sends an incorrect cause [" + cause + "]");
            }
            onDismiss(causeCode);
        }
    }

    /// <summary>
    /// Builds brace-wrapped key:value pairs whose keys and string values carry their own single
    /// quotes, as the constants below include them. Example: Position = PositionTop and IconNumber
    /// = 4 give {'position':'top', 'number':4}.
    /// </summary>
    public class PreludeConfig
    {
        const string JsonKeyOrientation = @"'orientation'";
        const string JsonKeyPosition = @"'position'";
        const string JsonKeyIconSize = @"'size'";
        const string JsonKeyIconNumber = @"'number'";

        public const string OrientationHorizontal = @"'horizontal'";
        public const string OrientationVertical = @"'vertical'";
        public const string PositionTop = @"'top'";
        public const string PositionBottom = @"'bottom'";
        public const string PositionLeft = @"'left'";
        public const string PositionRight = @"'right'";
        public const string PositionTopLeft = @"'top-left'";
        public const string PositionTopRight = @"'top-right'";
        public const string PositionBottomLeft = @"'bottom-left'";
        public const string PositionBottomRight = @"'bottom-right'";

        /// <summary>
        /// Orientation and Position must equal one of the quoted constants exactly, quotes
        /// included. Any other text is silently left out of the output.
        /// </summary>
        public string Orientation = string.Empty;
        public string Position = string.Empty;
        public int IconNumber = 0;
        public int IconSize = 0;

        public string ConvertToJSON()
        {
            string returnString = string.Empty;
            // An empty string comes back only when both strings are null and both numbers are 0.
            // The defaults (empty strings) pass this test and produce "{}".
            if (this.Orientation != null || this.Position != null || this.IconNumber != 0 || this.IconSize != 0)
            {
                returnString += @"{";
                if (this.Orientation != null)
                {
                    // Equals is case-sensitive and includes the quotes, so "horizontal" without
                    // quotes is dropped.
                    if (this.Orientation.Equals(OrientationHorizontal) || this.Orientation.Equals(OrientationVertical))
                    {
                        returnString += JsonKeyOrientation + @":" + this.Orientation;
                    }
                }

                if (this.Position != null)
                {
                    var acceptableValues = new[] { PositionTop, PositionBottom, PositionLeft, PositionRight, PositionTopLeft, PositionTopRight, PositionBottomLeft, PositionBottomRight };
                    if (acceptableValues.Contains(this.Position))
                    {
                        // A length of 1 means only "{" has been written, so the first pair gets no
                        // leading comma. For example, if the orientation was skipped, the position
                        // starts right after the brace.
                        returnString += (returnString.Length == 1 ? "" : ", ") + JsonKeyPosition + @":" + this.Position;
                    }
                }

                if (this.IconNumber != 0)
                {
                    // Numbers are not range-checked. Any non-zero value, including a negative one,
                    // is written as is, and 0 means "omit".
                    returnString += (returnString.Length == 1 ? "" : ", ") + JsonKeyIconNumber + @":" + this.IconNumber;
                }

                if (this.IconSize != 0)
                {
                    returnString += (returnString.Length == 1 ? "" : ", ") + JsonKeyIconSize + @":" + this.IconSize;
                }

                returnString += @"}";
            }

            return returnString;
        }
    }
}
