/*
 * Screen that shows other apps as tappable panels. On every enable it sets the ad banners and pops
 * the speech bubble in over 1 s. When that ends, the bubble starts a looping ping-pong pulse. Each
 * panel fades in and flips about Y, staggered 0.1 s apart. Four seconds later Update begins
 * shaking one random panel at a time every 5 to 7.5 s. Each app button ignores clicks during a
 * scene fade, opens the store page for its APP_TYPE and plays a sound. The return button asks
 * SceneManager for the title scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Scene_SchoolSeries : MonoBehaviour
{
	public enum APP_TYPE{
		DROP_ERASER,
		GOLF_ON_DESK,
		RULER_BATTLE,
		CHALK_DASH_DX,
		TABLETENNIS_ON_DESK
	}

	/// <summary>
	/// Indexed by (int)APP_TYPE, so entries must stay in enum order.
	/// </summary>
	private string[] appUrl ={"market://details?id=jp.co.dravito.lormerio.droperaser&hl=jp",
		"market://details?id=jp.co.dravito.lormerio.golfondesk&hl=jp",
		"market://details?id=jp.co.dravito.lormerio.rulerbattle&hl=jp",
		"market://details?id=com.lormerio.chalkdashdx&hl=jp",
		"market://details?id=jp.co.dravito.lormerio.tabletennisondesk&hl=jp"};
	[SerializeField]
	[Header("広告パネル")]
	private tk2dSpriteController[] appPanel;
	private float VIBRATION_INTERVAL = 5f;
	private float vibrationInterval;
	private int vibrationNo;
	private bool isApperPanel;
	[SerializeField]
	[Header("吹き出し")]
	private GameObject linesObj;

	private string urlString;

	private void OnEnable ()
	{
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
		AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM, true);
		AdManager.Instance.FelloActive (false);

		// OnEnable runs on every re-enable, so any running tween is stopped and the scale reset
		// before the pop-in starts again.
		iTween.Stop (linesObj);
		linesObj.transform.SetLocalScale (0f, 0f, 1f);
		iTween.ScaleTo (linesObj, iTween.Hash (
				iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.X, 1f,
				iTween.PARAM_LIST.Y, 1f,
				iTween.PARAM_LIST.TIME, 1f,
				iTween.PARAM_LIST.DELAY, 0.25f
			));
		// 1.25 s is the pop-in's delay plus its duration, so the pulse starts only after the
		// pop-in ends.
		StartCoroutine (_LinesObjScaling (0.25f + 1f));

		for (int i = 0; i < appPanel.Length; i++) {
			iTween.Stop (appPanel [i].gameObject);
			appPanel [i].ColorA = 0f;
			appPanel [i].transform.SetEulerAnglesY (0f);
			appPanel [i].transform.SetEulerAnglesZ (0f);
			// Each panel starts 0.1 s after the previous one. Panel 0 starts at 0.25 s and panel 3
			// at 0.55 s.
			iTween.ColorTo (appPanel [i].gameObject, iTween.Hash (
					iTween.PARAM_LIST.COLOR, new Color (1f, 1f, 1f, 1f),
					iTween.PARAM_LIST.TIME, 1f, 
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
					iTween.PARAM_LIST.DELAY, 0.25f + 0.1f * i
				));
			// RotateFrom snaps the panel to the offset Y rotation and eases it back to its current
			// rotation, giving a flip-in.
			iTween.RotateFrom (appPanel [i].gameObject, iTween.Hash (
					iTween.PARAM_LIST.IS_LOCAL, true,
					iTween.PARAM_LIST.Y, appPanel [i].transform.localRotation.y + 180f,
					iTween.PARAM_LIST.TIME, 1f,
					iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack,
					iTween.PARAM_LIST.DELAY, 0.25f + 0.1f * i
				));
		}
		// Random shakes wait 4 s, leaving the staggered entrance time to finish.
		StartCoroutine (_OnApperPanel (4f));
	}

	private IEnumerator _LinesObjScaling (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		iTween.ScaleTo (linesObj, iTween.Hash (
				iTween.PARAM_LIST.IS_LOCAL, true,
				iTween.PARAM_LIST.X, 1.1f,
				iTween.PARAM_LIST.Y, 1.1f,
				iTween.PARAM_LIST.TIME, 1f,
				iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInOutSine,
				iTween.PARAM_LIST.LOOP_TYPE, iTween.LoopType.pingPong
			));
	}

	private IEnumerator _OnApperPanel (float _delay)
	{
		yield return new WaitForSeconds (_delay);
		isApperPanel = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isApperPanel) {
			if (vibrationInterval <= 0) {
				// The integer Random.Range excludes its upper bound, so this picks 0 to
				// appPanel.Length - 1.
				vibrationNo = Random.Range (0, appPanel.Length);
				// Stops any shake still running on that panel and zeroes its Z angle, so repeated
				// shakes do not leave it tilted.
				iTween.Stop (appPanel [vibrationNo].gameObject);
				appPanel [vibrationNo].transform.SetLocalEulerAnglesZ (0f);
				iTween.ShakeRotation (appPanel [vibrationNo].gameObject, iTween.Hash (
						iTween.PARAM_LIST.IS_LOCAL, true,
						iTween.PARAM_LIST.Z, 5f,
						iTween.PARAM_LIST.TIME, 1f
					));
				// The float Random.Range gives the next wait, from 5 to 7.5 s.
				vibrationInterval = Random.Range (VIBRATION_INTERVAL, VIBRATION_INTERVAL * 1.5f);
			} else {
				vibrationInterval -= Time.deltaTime;
			}
		}
	}

	private void ClickRulerBattleBtnc ()
	{
		if (SceneManager.Instance.GetFadeFlg ()) return;
		OpenURL (APP_TYPE.RULER_BATTLE);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
	}

	private void ClickGolfOnDeskBtn ()
	{
		if (SceneManager.Instance.GetFadeFlg ())
			return;
		OpenURL (APP_TYPE.GOLF_ON_DESK);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
	}

	private void ClickTableTennisOnDeskBtn ()
	{
		if (SceneManager.Instance.GetFadeFlg ())
			return;
		OpenURL (APP_TYPE.TABLETENNIS_ON_DESK);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
	}

	private void ClickChalkDashDxBtn ()
	{
		if (SceneManager.Instance.GetFadeFlg ())
			return;
		OpenURL (APP_TYPE.CHALK_DASH_DX);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);

	}

	private void ClickDropEraserBtn ()
	{
		if (SceneManager.Instance.GetFadeFlg ())
			return;
		OpenURL (APP_TYPE.DROP_ERASER);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);

	}

	private void OpenURL (APP_TYPE _app)
	{
		urlString = appUrl [(int)_app];
		if (Define.IsEnglishLanguage ()) {
			// Only the language query parameter changes. For example, "hl=jp" becomes "hl=en".
			urlString = urlString.Replace ("hl=jp", "hl=en");
		}
		Application.OpenURL (urlString);
	}

	private void ClickReturnBtn ()
	{
		if (SceneManager.Instance.GetFadeFlg ())
			return;
		SceneManager.Instance.NextScene (SceneManager.SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT);
		AudioManager.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK02);
	}
}
