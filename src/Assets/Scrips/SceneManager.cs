/*
 * Singleton that swaps whole scenes, each a prefab loaded from Resources under the name at its
 * SCENE_TYPE index. NextScene records the target and starts a LoadingManager fade. LoadScene
 * activates a cached instance, or else instantiates the prefab under this transform. An argument
 * of MAX makes LoadScene use the stored mNextScene. DestroyScene hides the current scene, but
 * destroys MAIN and RANKING outright and unloads unused assets. The previous and current scene
 * fields back CheckPrevScene and CheckNowScene.
 */
using UnityEngine;

public class SceneManager : SingletonCustom<SceneManager> {

	public enum SCENE_TYPE {
		TITLE,
		MODE_SELECT,
		RULER_SELECT,
		MAIN,
		RANKING,
		SCHOOL_SERIES,
		MAX,
	}

	public LoadingManager mLoadingManager;
	/// <summary>
	/// Indexed by (int)SCENE_TYPE, so the order must match the enum. MAX has no entry.
	/// </summary>
	private string[] LOAD_SCENE_NAME = {
		  "Scene_Title",
		  "Scene_ModeSelect",
		  "Scene_RulerSelect",
		  "Scene_Main",
		  "Scene_Ranking",
		  "Scene_SchoolSeries",
	};
	SCENE_TYPE mPrevScene;
	SCENE_TYPE mNowScene;
	SCENE_TYPE mNextScene;
	// Use this for initialization
	void Start () {
		mSceneObject = new GameObject[(int)SCENE_TYPE.MAX];
		mSceneObjectPref = new GameObject[(int)SCENE_TYPE.MAX];
		mPrevScene = mNowScene = mNextScene = SCENE_TYPE.TITLE;
		// Start routes the first title display through the same fade path as any later change.
		NextScene( SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT );
		mDialogCreateFlg = false;
	}

	GameObject[] mSceneObject;
	GameObject[] mSceneObjectPref;
	public Transform mDialogAnchor;
	public GameObject mDialogManagerPref;
	public bool mDialogCreateFlg;
	// Update is called once per frame
	void Update () {

	}

	public void NextScene( SCENE_TYPE _scene, bool _Loading = false, bool _NotLoading = false, LoadingManager.FADE_TYPE _type = LoadingManager.FADE_TYPE.OUT )
	{
		// Requests made while a fade is running are dropped, not queued.
		if( mLoadingManager.GetFadeFlg() ){
			return ;
		}
		AdManager.Instance.ShowAdGenerationInterstitialLoad();
		Screen.orientation = ScreenOrientation.Portrait;
		mNextScene = _scene;
		// Passes 0 as the last fade argument when the scene is already instantiated and no loading
		// is forced, or when _NotLoading is set. Otherwise it passes 15.
		if( ( mSceneObject[(int)_scene] && !_Loading ) || _NotLoading ){
			mLoadingManager.STATE_FADE( _type, true, 0 );
		}else{
			Debug.Log( "ロード" );
			mLoadingManager.STATE_FADE( _type, true, 15 );
		}
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.GAME );

		// mNowScene is still the outgoing scene here, because only LoadScene updates it.
		mPrevScene = mNowScene;
	}

	/// <summary>
	/// Acts on mNowScene whatever argument is given.
	/// </summary>
	public void DestroyScene( SCENE_TYPE _scene = SCENE_TYPE.MAX ){
		if( mSceneObject[(int)mNowScene] != null ){
			if( mNowScene == SCENE_TYPE.MAIN || mNowScene == SCENE_TYPE.RANKING ){
				Destroy( mSceneObject[(int)mNowScene] );
				mSceneObject[(int)mNowScene] = null;
				Debug.Log("Resources.UnloadUnusedAssets()");
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}else{
				mSceneObject[(int)mNowScene].SetActive(false);
			}
		}
	}

	public void LoadScene( SCENE_TYPE _scene = SCENE_TYPE.MAX )
	{
		if( _scene == SCENE_TYPE.MAX ){
			_scene = mNextScene;
		}
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, false );
		AdManager.Instance.FelloActive(true);
		AdManager.Instance.RequestNativeAd(0);
		AdManager.Instance.RequestNativeAd(1);
		AdManager.Instance.RequestNativeAd(2);
		SingletonCustom<NiftyNetwork>.Instance.HideDialog();
		for( int i = 0; i < 4; i++ ){
			AdManager.Instance.ShowIMobileIcon( i, false );
		}
		if( mSceneObject[(int)_scene] != null ){
			mSceneObject[(int)_scene].SetActive(true);
		}else{
			if( mSceneObjectPref[(int)_scene] == null ){
				mSceneObjectPref[(int)_scene] = Resources.Load( LOAD_SCENE_NAME[(int)_scene] ) as GameObject;
			}
			mSceneObject[(int)_scene] = Instantiate( mSceneObjectPref[(int)_scene], transform.position, Quaternion.identity ) as GameObject;
			mSceneObject[(int)_scene].transform.parent = transform;
			// After instantiating, the prefab reference is dropped and unused assets are unloaded,
			// unless the current scene is MAIN or RANKING. A later visit then reloads the prefab
			// from Resources.
			if( mNowScene != SCENE_TYPE.MAIN && mNowScene != SCENE_TYPE.RANKING && mSceneObjectPref[(int)_scene] != null ){
				mSceneObjectPref[(int)_scene] = null;
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
		// Takes mNextScene, not _scene, so an explicit argument does not change which scene counts
		// as current.
		mNowScene = mNextScene;
	}
	
	public void ApplicationQuit(){
		Debug.Log( "ApplicationQuit" );
	}

	public bool GetFadeFlg(){
		return mLoadingManager.GetFadeFlg();
	}

	public bool CheckNowScene( SCENE_TYPE _scene )
	{
		return mNowScene == _scene;
	}

	public bool CheckPrevScene( SCENE_TYPE _scene )
	{
		return mPrevScene == _scene;
	}
}
