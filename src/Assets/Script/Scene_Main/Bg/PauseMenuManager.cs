/*
 * Drives the pause menu buttons. Resume runs when the menu opens and matches the sound button to
 * the SE flag. It also shows the bottom banner and lays out the save button, hiding it in
 * challenge mode and greying it out until the eraser is ready. Each click handler first checks
 * IsButtonActive, so input is ignored during network access, a scene fade or an open dialog.
 * Saving goes through a confirmation dialog that reaches SaveContinue by name before returning to
 * the title.
 */
using UnityEngine;

public class PauseMenuManager : StateBaseClass {

	[SerializeField]
	Scene_Main sceneMain;
	[SerializeField]
	tk2dButtonController resumeButton;
	public tk2dButtonController mSoundButton;
	public tk2dButtonController mSaveButton;

	public StageManager mChallengeStageManager;
	public GameObject mHelpObject;

	public override void Resume() {
		// The texture follows the SE flag alone, with the English variant picked by language; with
		// sound off the BGM is stopped as well.
		if( !AudioManager.Instance.GetSeFlg() ) {
			if( Define.IsEnglishLanguage() ) {
				mSoundButton.TextureName = "btn_sound_off_english";
			}
			else {
				mSoundButton.TextureName = "btn_sound_off";
			}
			AudioManager.Instance.BgmStop();
		}
		else {
			if( !Define.IsEnglishLanguage() ) {
				mSoundButton.TextureName = "btn_sound_on";
			}
			else {
				mSoundButton.TextureName = "btn_sound_on_english";
			}
		}
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );

		//セーブ&継続ボタン表示処理
		//チャレンジモード以外は継続を表示
		if( GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE ) {
			mSaveButton.gameObject.SetActive( true );

			//消しゴムが準備されていない場合は非活性
			if( PlayerManager.Instance.IsEraserStandBy() ) {
				mSaveButton.ColorA = 1f;
				mSaveButton.Button.enabled = true;
			}
			else {
				// At 0.3 alpha the button stays visible, but its Button component is disabled, so
				// it takes no clicks.
				mSaveButton.ColorA = 0.3f;
				mSaveButton.Button.enabled = false;
			}
			// With the save button shown, the resume button moves to x 140; on its own it is
			// centred at 0.
			resumeButton.transform.SetLocalPositionX( 140 );
		}
		else {
			//チャレンジモードは継続ボタンを非表示
			mSaveButton.gameObject.SetActive( false );
			resumeButton.transform.SetLocalPositionX( 0 );
		}
	}

	public void ClickResumeButton() {
		if( !IsButtonActive() ) return;
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		this.gameObject.SetActive( false );
		StateBaseClass.SetPauseFlg( StateBaseClass.PAUSE_LEVEL.NONE );
		sceneMain.ResumePause();

		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.TOP, false );
		AdManager.Instance.ShowBanner( AdManager.BANNER_POS.BOTTOM, true );
	}

	public void ClickHelpButton() {
		if( !IsButtonActive() ) return;
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		mHelpObject.SetActive( true );
	}

	public void ClickSoundButton() {
		if( !IsButtonActive() ) return;
		// One press toggles BGM, SE and the girl voice; the label and the BGM restart then follow
		// the new SE flag.
		AudioManager.Instance.ReverseBgmFlg();
		AudioManager.Instance.ReverseSeFlg();
		SingletonCustom<GirlVoiceManager>.Instance.ReverseEnabled();
		if( !AudioManager.Instance.GetSeFlg() ) {
			if( Define.IsEnglishLanguage() ) {
				mSoundButton.TextureName = "btn_sound_off_english";
			}
			else {
				mSoundButton.TextureName = "btn_sound_off";
			}
			AudioManager.Instance.BgmStop();
		}
		else {
			if( Define.IsEnglishLanguage() ) {
				mSoundButton.TextureName = "btn_sound_on_english";
			}
			else {
				mSoundButton.TextureName = "btn_sound_on";
			}
			AudioManager.Instance.BgmPlay( AudioManager.BGM_INDEX.MAIN_00, true,0,0.4f);
		}
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
	}

	public void ClickTitleButton() {
		if( !IsButtonActive() ) return;
		AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
		// PlayerPrefs.GetInt returns 0 when the key is absent, so endless progress is saved only
		// when the flag was stored as 1.
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 1 ) {
			GameSaveData.SaveEndlessNowData();
		}
		SceneManager.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT );
	}

	public void ClickSaveButton() {
		if( !IsButtonActive() ) return;
		//消しゴムが準備できていた場合
		if( PlayerManager.Instance.IsEraserStandBy() ) {
			AudioManager.Instance.SePlay( AudioManager.SE_INDEX.BUTTON_OK01 );
			// The yes choice names SaveContinue on this object and the no choice has no target, so
			// renaming SaveContinue cuts the yes button off.
			Tk2dDialogManager.Instance.OpenDialog( "中断してタイトルへ" + System.Environment.NewLine + "戻りますか？", new GameObject[] { this.gameObject, null }, new string[] { "SaveContinue", string.Empty }, new string[] { "はい", "いいえ" } );
		}
	}

	private void SaveContinue() {
		// Readiness is checked again because the dialog answer arrives after the click.
		if( PlayerManager.Instance.IsEraserStandBy() ) {
			mChallengeStageManager.SaveGameObject();
			PlayerManager.Instance.SaveGameInfo();

			GameSaveData.SetContinueFlg( true );
			SceneManager.Instance.NextScene( SceneManager.SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT );
		}
	}

	public void ClickCloseHelp() {
		// Shrinks the help panel to zero over 0.5 s, then OnCompleteCloseHelp runs on this object.
		iTween.ScaleTo( mHelpObject.gameObject, iTween.Hash( iTween.PARAM_LIST.X, 0f, iTween.PARAM_LIST.Y, 0f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack, iTween.PARAM_LIST.CALL_END_METHOD, "OnCompleteCloseHelp", "oncompletetarget", gameObject ) );
	}

	// 閉じ終えたら隠し、次に開く時のために大きさを戻す
	private void OnCompleteCloseHelp() {
		mHelpObject.SetActive( false );
		mHelpObject.transform.SetLocalScale( 1f, 1f );
	}

	private bool IsButtonActive() {
		return !NiftyNetwork.Instance.GetAccessFlg() && !SceneManager.Instance.GetFadeFlg() && !Tk2dDialogManager.Instance.IsOpenDialog();
	}

}
