/// <summary>
/// Holds the game's shared constants as static fields. These include number format strings, stage
/// and camera limits, Unity layer indices, tag names, string keys named for saved flags and
/// positions, point amounts, and a language check. The class keeps no instance state. Other code
/// reads these values directly, so changing a value here changes it for every user at once.
/// </summary>
public class Define : UnityEngine.MonoBehaviour {
    public const int REVIEW_VERSION_NO = 1;

    /// <summary>
    /// These are composite format strings for string.Format, and the count of zeros sets the
    /// minimum number of digits. For example, FORMAT_ZERO_3 turns 7 into "007" and leaves 1234 as
    /// "1234". "{0:0}" also rounds a fractional value to a whole number.
    /// </summary>
    public static readonly string FORMAT_ZERO_1 = "{0:0}";
    public static readonly string FORMAT_ZERO_2 = "{0:00}";
    public static readonly string FORMAT_ZERO_3 = "{0:000}";
    public static readonly string FORMAT_ZERO_4 = "{0:0000}";

    public static readonly int AREA_NUM = 3;
    public static readonly int STAGE_NUM = 40;
    public static readonly int NEXT_OPEN_NEED_STAR = 60;

    public static readonly float CAMERA_DEF_SIZE = 60;
    public static readonly float CAMERA_MAX_SIZE = 5f;
    public static readonly float CAMERA_MIN_SIZE = 2.5f;

    /// <summary>
    /// These are Unity layer indices, which must lie in the range 0 to 31 and must match the layer
    /// of that number in the project's layer settings. A mask for one layer is 1 &lt;&lt; value;
    /// for LAYER_OBJECT that is 1 &lt;&lt; 11 = 2048.
    /// </summary>
    public static readonly int LAYER_OBJECT = 11;
    public static readonly int LAYER_MY_PACK = 12;
    public static readonly int LAYER_TARGET_PACK = 13;
    public static readonly int LAYER_NONINTERVENTION = 14;
    public static readonly int LAYER_BUMPER = 15;
    public static readonly int LAYER_STOCK_PACK = 16;
    public static readonly int LAYER_FIELD_MILLER = 17;
    public static readonly int LAYER_FIELD = 18;

    /// <summary>
    /// Each value must match a tag defined in the Unity project exactly, case included. Several
    /// values, such as TAG_RULER_PARTS giving "Parts", differ from their field names, and only the
    /// value text counts.
    /// </summary>
    public const string TAG_GOAL_CHECK = "GoalCheck";
    public const string TAG_STOCK_PACK = "StockPack";
    public const string TAG_FIELD = "Field";
    public const string TAG_SLOWDOWN_CHECK = "SlowdownCheck";
    public const string TAG_TARGET_PACK = "TargetPack";
    public const string TAG_FIELD_WALL = "FieldWall";
    public const string TAG_BUMPER = "Bumper";
    public const string TAG_MY_PACK = "MyPack";
    public const string TAG_WARP_ZONE = "WarpZone";
    public const string TAG_TUNNEL_CHECK = "TunnelCheck";
    public const string TAG_JUMP = "Jump";
    public const string TAG_RETURN_CHECK = "ReturnCheck";
    public const string TAG_START_TEXT = "StartText";
    public const string TAG_RULER_PARTS = "Parts";
    public const string TAG_OBJ_NORMAL = "NormalObj";
    public const string TAG_OBJ_PLASTIC = "PlasticObj";
    public const string TAG_OBJ_WOODEN = "WoodenObj";
    public const string TAG_OBJ_METAL = "MetalObj";
    public const string TAG_OBJ_HEAVY = "HeavyObj";
    public const string TAG_OBJ_LIGHT = "LightObj";
    public const string TAG_STAGE_GOAL = "StageGoal";

    public static string TEXTURE_ENGLISH_NAME = "_english";

    /// <summary>
    /// These are string keys, so anything stored under one must be read back with exactly the same
    /// text.
    /// </summary>
    public const string SINGLE_MODE_FLG = "SINGLE_MODE_FLG";
    public const string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";
    public const string SAVE_REVIEW_COUNT = "SAVE_REVIEW_COUNT";
    public const string SAVE_CHALLENGE_REVIEW_COUNT = "SAVE_CHALLENGE_REVIEW_COUNT";

    public const float BGM_VOLUME = 0.4f;
    public const string SELECT_NORMAL_FLG = "SELECT_NORMAL_FLG";

    public const int POINT_STAGE_CLEAR = 10;
    public const int POINT_MOVIE_AD = 100;
    public const int POINT_CHALLENGE_DIVIDE = 10;
    public const string MOVIE_AD_FLG = "MOVIE_AD_FLG";
    public const string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
    public const double MOVIE_TIME_SPAN = 60;

    public const string AREA_CLEAR_NUM = "AREA_CLEAR_NUM";
    /// <summary>
    /// Here the text differs from the field name: SAVE_ISCUTIN is "ISCUTIN_FLG" and
    /// SAVE_CHALLENGE_FLG is "CHALLENGE_MODE_FLG". Changing a value moves the key, and anything
    /// already stored under the old text is no longer found.
    /// </summary>
    public const string SAVE_ISCUTIN = "ISCUTIN_FLG";
    public const string ISRIDE_FLG = "ISRIDE_FLG";
    public const string SAVE_CHALLENGE_FLG = "CHALLENGE_MODE_FLG";

    public const int APP_VERSION_NO_ANDROID = 2;
    public const int APP_VERSION_NO_IOS = 2;

    public const string SAVE_MODE = "SAVE_MODE";
    public const string SAVE_ISCLEAR = "SAVE_ISCLEAR";
    public const string SAVE_END_ISCLEAR = "SAVE_END_ISCLEAR";

    /// <summary>
    /// These are key texts for the position, rotation, velocity and state of rulers, stages and
    /// objects. Each field's value equals its name, so the keys are easy to search for.
    /// </summary>
    public const string SAVE_RULER_POSITION = "SAVE_RULER_POSITION";
    public const string SAVE_RULER_ROTATION = "SAVE_RULER_ROTATION";
    public const string SAVE_RULER_VELOCITY = "SAVE_RULER_VELOCITY";
    public const string SAVE_RULER_ANGULARVELOCITY = "SAVE_RULER_ANGULARVELOCITY";
    public const string SAVE_RULER_STATE = "SAVE_RULER_STATE";
    public const string SAVE_RULER_MOVEFLG = "SAVE_RULER_MOVEFLG";
    public const string SAVE_RULER_DROPFLG = "SAVE_RULER_DROPFLG";
    public const string SAVE_ALLRULER_STOPFLG = "SAVE_ALLRULER_STOPFLG";
    public const string SAVE_ALLRULER_DROPFLG = "SAVE_ALLRULER_DROPFLG";
    public const string SAVE_RULER_DEF_POS = "SAVE_RULER_DEF_POS";
    public const string SAVE_RULER_NO = "SAVE_RULER_NO";
    public const string SAVE_STAGE_NO = "SAVE_STAGE_NO";
    public const string SAVE_STAGE_POS = "SAVE_STAGE_POS";
    public const string SAVE_CREATE_STAGE_NO = "SAVE_CREATE_STAGE_NO";
    public const string SAVE_CREATE_BETWEEN_STAGE_NO = "SAVE_CREATE_BETWEEN_STAGE_NO";
    public const string SAVE_CREATE_BETWEEN_STAGE_CNT = "SAVE_CREATE_BETWEEN_STAGE_CNT";
    public const string SAVE_STAGE_RANDOM_FLG = "SAVE_STAGE_RANDOM_FLG";
    public const string SAVE_STAGE_TYPE = "SAVE_STAGE_TYPE";
    public const string SAVE_FLOOR_POS = "SAVE_FLOOR_POS";
    public const string SAVE_OBJECT_POSITION = "SAVE_OBJECT_POSITION";
    public const string SAVE_OBJECT_ROTATION = "SAVE_OBJECT_ROTATION";
    public const string SAVE_OBJECT_VELOCITY = "SAVE_OBJECT_VELOCITY";
    public const string SAVE_OBJECT_ANGULARVELOCITY = "SAVE_OBJECT_ANGULARVELOCITY";

    public const string CONTINUE_FLG = "CONTINUE_FLG";

    /// <summary>
    /// This always returns false, so every caller takes its non-English path.
    /// </summary>
    public static bool IsEnglishLanguage() {
        return false;
    }
}
