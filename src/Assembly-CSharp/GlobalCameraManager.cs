/// <summary>
/// Fits a 750×1334 design resolution inside the real screen while keeping its aspect ratio, and
/// centres the result. SetInit records the screen size once and computes a normalized viewport
/// rect. SetCameraGlobalRect copies that rect onto a camera, and the scaled game size is passed to
/// AdManager. Window width and height are measured separately, in world units, between two anchor
/// transforms. They appear in debug text when SHOW_WINDOW_SIZE is set.
/// </summary>
public class GlobalCameraManager : SingletonCustom<GlobalCameraManager> {
    //定義数
    private UnityEngine.Vector2 STANDARD_RESOLUTION = new UnityEngine.Vector2(750 , 1334);

    private int mScreenWidth;
    private int mScreenHeight;
    private bool mScreenInitFlg;

    private UnityEngine.Rect mGlobalRect;
    public UnityEngine.Transform mLeftBottomAnchor;    //左下のアンカー
    public UnityEngine.Transform mRightTopAnchor;     //右上のアンカー

    public bool SHOW_WINDOW_SIZE;
    public tk2dTextMesh mWindowWidthText;             //ウィンドウのサイズのデバッグ用テキスト "横サイズ"
    public tk2dTextMesh mWindowHeightText;            //ウィンドウのサイズのデバッグ用テキスト "縦サイズ"
    public tk2dCamera mMainCamera;                   //シーンにあるメインカメラ

    public void Awake() {
        //デバッグ用の場合はウィンドウのサイズを表示
        if(SHOW_WINDOW_SIZE) {
            mWindowWidthText.gameObject.SetActive(true);
            mWindowHeightText.gameObject.SetActive(true);
            mWindowWidthText.text = "Width   : " + GetWindowWidth();
            mWindowHeightText.text = "Height : " + GetWindowHeight();
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void SetInit(int _width , int _height) {
        // Only the first call takes effect, and later calls with a different size are ignored.
        if(mScreenInitFlg) {
            return;
        }
        mScreenWidth = _width;
        mScreenHeight = _height;
        mScreenInitFlg = true;
        ViewSetting();
    }

    /// <summary>
    /// 描画する部分の設定
    /// </summary>
    private void ViewSetting() {
        mGlobalRect = new UnityEngine.Rect(0 , 0 , 1 , 1);

        // The dividend is an int and the divisor is a float, so this is float division. For a
        // 1125×2436 screen, widthRate is 1.5 and heightRate is about 1.826. minRate is then 1.5,
        // giving a 1125×2001 game area. That is about 0.821 of the height, leaving bars above and
        // below.
        float widthRate = mScreenWidth / STANDARD_RESOLUTION.x;
        float heightRate = mScreenHeight / STANDARD_RESOLUTION.y;
        float minRate = (widthRate <= heightRate) ? widthRate : heightRate;
        float newScreenWidth = STANDARD_RESOLUTION.x * minRate;
        float newScreenHeight = STANDARD_RESOLUTION.y * minRate;
        float normalizeWidth = newScreenWidth / mScreenWidth;
        float normalizeHeight = newScreenHeight / mScreenHeight;

        // The viewport rect is in normalized coordinates from 0 to 1, offset by half the unused
        // fraction to centre it. In the 1125×2436 example this gives Rect(0, 0.089, 1, 0.821).
        mGlobalRect = new UnityEngine.Rect((1.0f - normalizeWidth) * 0.5f , (1.0f - normalizeHeight) * 0.5f , normalizeWidth , normalizeHeight);

        //広告側にゲームの描画サイズを送って初期化
        AdManager.SetGameScreenWidth(newScreenWidth);
        AdManager.SetGameScreenHeight(newScreenHeight);
    }

    /// <summary>
    /// Call this after SetInit or SetGlobalRect; before either, the rect is the default zero-sized
    /// Rect.
    /// </summary>
    public void SetCameraGlobalRect(UnityEngine.Camera _camera) {
        _camera.rect = mGlobalRect;
    }

    /// <summary>
    /// 外部からglobalRectを設定する
    /// </summary>
    /// <param name="_rect"></param>
    public void SetGlobalRect(UnityEngine.Rect _rect) {
        // This overrides the computed rect. If SetInit has not yet run, its first call will
        // replace this value.
        mGlobalRect = _rect;
    }

    /// <summary>
    /// カメラの設定上のRectを取得
    /// </summary>
    /// <returns></returns>
    public UnityEngine.Rect GetGlobalRect() {
        return mGlobalRect;
    }

    /// <summary>
    /// ウィンドウのサイズを取得
    /// </summary>
    public UnityEngine.Vector3 GetWindowSize() {
        // The result is a world-space difference between the anchors, not pixels, and includes the
        // z difference.
        return mRightTopAnchor.position - mLeftBottomAnchor.position;
    }

    /// <summary>
    /// ウィンドウの横幅を取得
    /// </summary>
    public float GetWindowWidth() {
        return mRightTopAnchor.position.x - mLeftBottomAnchor.position.x;
    }

    /// <summary>
    /// ウィンドウの高さを取得
    /// </summary>
    public float GetWindowHeight() {
        return mRightTopAnchor.position.y - mLeftBottomAnchor.position.y;
    }

    /// <summary>
    /// These return the design resolution, not the real screen size.
    /// </summary>
    public float GetWidth() {
        return STANDARD_RESOLUTION.x;
    }

    public float GetHeight() {
        return STANDARD_RESOLUTION.y;
    }

    public tk2dCamera GetMainCamera() {
        return mMainCamera;
    }
}
