/*
 * Runs the ruler selection screen. OnEnable hides the lock overlays of unlocked rulers, loads the
 * saved ruler for the play mode and builds a 3D preview that SelectRulerManager rotates. Update
 * refreshes the point total every frame and frees the scrollers once no dialog or help panel is
 * open. Frame taps arrive in ClickPuckFrame, which saves unlocked choices or opens hint and
 * purchase dialogs for locked ones. Those dialogs call back by method name into ReleaseRuler or
 * PlayVideoAdPointWanting. The start, return, point, help and collaboration handlers first check
 * IsButtonActive.
 */
using UnityEngine;
using System.Collections;

public class Scene_RulerSelect : StateBaseClass
{
		//消しゴムのデータを保存する為の変数
		[SerializeField]
		private SelectRulerManager selectRulerManager;
	//Scene表示用
	[SerializeField]
	private TextMesh pointText;
	//選択したパックの番地
	private bool[] mEraserSelectFlg = new bool[4];
	//消しゴムのデータを保存する為の変数
		private int mSelectRulerNo;
		//消しゴムフレーム
		public RulerFrameButton[] rulerButton;
	//ロックオブジェクト
	public GameObject[] lockObj;
	[SerializeField]
	private tk2dButtonController pointGetButton;
	//3Dの消しゴムオブジェクト
	public MainObjectRuler[] rulerObj;
	//選択した消しゴムのアンカー
	public GameObject mSelectRulerAnchor;
	//ヘルプオブジェクト用変数
	public GameObject mHelpObj;
	//ヘルプの背景
	[SerializeField]
	private GameObject mHelpBack;
	//スクローラー
	public ScrollManager[] mScrollManager;
	//選択しているオブジェクトのアンカー
	public GameObject mEraserSelectPageAnchor;
	//消しゴムアンロック用データ
	private int releaseRulerNo;
	/// <summary>
	/// Unlock price in points, indexed by ruler number. A value of 0 offers no purchase, as for
	/// free ruler 0 and rulers 12 to 19. For example, ruler 6 costs 1000 and ruler 20 costs 200.
	/// </summary>
	private int[] rulerReleasePoint = new int[]{
		0,
		500,
		500,
		500,
		500,
		500,
		1000,
		1000,
		2500,
		2500,
		2500,
		2500,
		0,
		0,
		0,
		0,
		0,
		0,
		0,
		0,
		200,
		200,
		200};

	//常時チオキソ角回るオブジェクト
	private GameObject mSelectEraserObj;
	//コラボ用オブジェクト
	[SerializeField]
	private GameObject clusterBattleAnchor;
	[SerializeField]
	private tk2dSpriteController  collaboText;
	[SerializeField]
	private tk2dSpriteController  collaboIcon;

	[SerializeField]
	private ParticleSystem rulerReleaseEffect;
	//ヘルプが初めてかをチェックするkey
	string PREF_ERASER_SELECT_HELP_OPEN = "PREF_ERASER_SELECT_HELP_OPEN";

	void Start ()
	{
		// Frame i gets number i. Because RulerFrameButton adds one and ClickPuckFrame removes it,
		// frame i stands for ruler i, and its price and release effect use that same index.
		for (int i = 0; i < rulerButton.Length; i++) {
			rulerButton [i].SetButtonNo (i);
			rulerButton [i].SetSendTarget (this.gameObject);
		}

		//オーバー選択状態を無しにする
		RulerStatusManager.SetUseEraserColor (0);
	}

	public void OnEnable ()
	{
			// lockObj[i] covers ruler i + 1 because ruler 0 has no overlay. ReleaseRuler uses the
			// same offset.
			for (int i = 0; i < lockObj.Length; i++) {
				if (GameSaveData.IsRulerUnlock (i + 1, GameSaveData.ERASER_COLOR_TYPE.NORMAL)) {
					lockObj [i].SetActive (false);
				}
			}

			AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
			AdManager.Instance.ShowBanner (AdManager.BANNER_POS.BOTTOM);

			SetState (StateSelectEraserInit, StateSelectEraser, false);

			for (int i = 0; i < mEraserSelectFlg.Length; i++) {
				mEraserSelectFlg [i] = false;
			}
			//モードがエンドレス orチャレンジな場合
			if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.ENDLESS) {
				// In endless mode the saved ruler is reloaded and its color reset to 0. In
				// challenge mode the challenge ruler is loaded. In any other mode mSelectRulerNo
				// keeps its earlier value for the preview.
				PlayerPrefs.SetInt ("SELECT_NORMAL_FLG", 1);
				mSelectRulerNo = RulerStatusManager.GetUseRulerNo ();
				RulerStatusManager.SetUseEraserColor (0);
			} else if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.CHALLENGE) {
				mSelectRulerNo = RulerStatusManager.GetUseChallengeRulerNo ();
			}
			CreateSelectRuler (mSelectRulerNo);

		UpdatePointNum ();


		rulerReleaseEffect.gameObject.SetActive (false);

		PlayerPrefs.Save ();
	}

		private void Update ()
		{
		base.Update ();
		//Point表示を最新に
		UpdatePointNum ();

		// Runs every frame and undoes the scroller lock set by ClickHelpButton once neither the
		// point dialog nor the help panel is showing.
		if (!SingletonCustom<PointGetManager>.Instance.IsOpenDialog () && !mHelpObj.activeSelf) {
			for (int i = 0; i < mScrollManager.Length; i++) {
				mScrollManager [i].SetDisableFlg (false);
			}
		}
		pointGetButton.gameObject.SetActive (AdManager.Instance.IsVideoAdsEffectively ());

		// Escape acts like the return button, behind the same IsButtonActive gate.
		if (Input.GetKeyDown (KeyCode.Escape) && IsButtonActive ()) {
			ClickReturnButton ();
		}
			
	}

	public void ClickStartButton ()
	{

		if (!IsButtonActive ()) {
			return;
		}
		//モードがエンドレス orチャレンジな場合
		if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.ENDLESS) {
			// Reloads the saved ruler, which drops a locked ruler that was only being previewed,
			// since ClickPuckFrame saves only unlocked choices.
			mSelectRulerNo = RulerStatusManager.GetUseRulerNo ();
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.MAIN);
			GameSaveData.SetContinueFlg (false);
			GameSaveData.SaveEndlessNowData (0);
		} else if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.CHALLENGE) {
			mSelectRulerNo = RulerStatusManager.GetUseChallengeRulerNo ();
			SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.MODE_SELECT);
		}

		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
	}

	public void ClickReturnButton ()
	{
		if (!IsButtonActive ()) {
			return;
		}
		SingletonCustom<SceneManager>.Instance.NextScene (SceneManager.SCENE_TYPE.MODE_SELECT);
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
	}

		public void ClickYesButton ()
		{
		}

		public void ClickNoButton ()
		{

		}

	//ポイントを獲得したいか
	private void ClickPointGetButton ()
	{
		if (!IsButtonActive ()) {
			return;
		}
		SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
		// The first dialog button sends PlayVideoAdPointWanting to this object. The second has no
		// target or method.
		SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("<size=25>動画を見て"+System.Environment.NewLine+"100Pを獲得しますか？</size>", new GameObject[]{this.gameObject, null},new string[]{"PlayVideoAdPointWanting",string.Empty} , new string[]{ "はい", "いいえ" });

	}

	//Helpボタンが押された時
	public void ClickHelpButton ()
	{
		if (!IsButtonActive ()) {
			return;
		}
		mHelpObj.SetActive(true);
		// Grows the panel over 0.5 s. ClickHelp and OnDisable both leave it at zero scale, so a
		// reopen grows it from nothing.
		iTween.ScaleTo (mHelpObj, iTween.Hash (iTween.PARAM_LIST.X, 1.0f, iTween.PARAM_LIST.Y, 1.0f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack));
		mHelpBack.SetActive (true);
		// Locks the scrollers so drags on the help panel do not move the frames behind it.
		for (int i = 0; i < mScrollManager.Length; i++) {
			mScrollManager [i].SetDisableFlg (true);
		}
	}

	public void ClickHelp ()
	{
		iTween.ScaleTo (mHelpObj.gameObject, iTween.Hash (iTween.PARAM_LIST.X, 0.0f, iTween.PARAM_LIST.Y, 0.0f, iTween.PARAM_LIST.TIME, 0.5f, iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeInBack));
		// The coroutine waits the same 0.5 s as the shrink tween, so the panel is hidden only once
		// fully shrunk. Changing one time without the other either cuts the animation or leaves a
		// pause.
		StartCoroutine (_HelpClose ());
	}

	private IEnumerator _HelpClose ()
	{
		yield return new WaitForSeconds (0.5f);
		mHelpObj.SetActive (false);
			mHelpBack.SetActive (false);
			for (int i = 0; i < mScrollManager.Length; i++) {
				mScrollManager [i].SetDisableFlg (false);
			}
	}

		private void ClickClusterBattleButton ()
		{
			if (!IsButtonActive ()) {
				return;
			}
			// Only rulers 12 and 13 have store links, which matches where CreateSelectRuler shows
			// the collaboration anchor. Any other ruler only plays the sound.
			switch (mSelectRulerNo) {
			case 12:
				Application.OpenURL ("market://details?id=jp.co.dravito.lormerio.droperaser");
				break;
			case 13:
				Application.OpenURL ("market://details?id=jp.co.dravito.lormerio.clusterbattleofficial");
				break;
			}
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
		}

		public void OnDisable ()
		{
			mHelpObj.SetActive (false);
			// Leaves the help panel closed at zero scale and the scrollers free, so leaving
			// mid-animation leaves nothing half open.
			mHelpObj.transform.SetLocalScale (0f, 0f);
			mHelpBack.SetActive (false);
			for (int i = 0; i < mScrollManager.Length; i++) {
				mScrollManager [i].SetDisableFlg (false);
			}
		}

		public void ClickRulerYes ()
		{
		}

		public void ClickRulerNo ()
		{

		}

		//押された時に呼ばれる
		//消しゴムの値を更新
		//消しゴム表示Objectを更新
		public void ClickPuckFrame (int _no)
		{
		// Removes the one added by RulerFrameButton, giving the ruler index.
		_no--;
		//シーンがフェードしている場合
		if(SingletonCustom<SceneManager>.Instance.GetFadeFlg () == true)
		{
			return;
		}
			//スクロールしていないかをチェック
		if (SingletonCustom<TouchManager>.Instance.MoveLength (0) >= 50) {
				// A touch that has moved 50 or more counts as a scroll of the list, not a tap.
				return;
			}

		//クリアしていないならはポイント交換
		//クリアしているならば消しゴムを取るかを聞く
		if (!GameSaveData.IsRulerUnlock (_no, GameSaveData.ERASER_COLOR_TYPE.NORMAL) && (_no	!= 0)) {
				// A locked ruler (ruler 0 counts as unlocked) is only previewed on the first tap,
				// and a second tap on the same frame opens its dialog. Either way control reaches
				// the preview rebuild below without saving the choice.
				if (mSelectRulerNo == _no) {
					string mMessage = string.Empty;
					string mPoint = string.Empty;
					// Rulers 14, 15, 16 and 19 get a hint naming what to clear, and rulers 17 and
					// 18 a hint of reaching 3000 or 5000. All six have price 0, so no purchase
					// dialog follows.
					switch (mSelectRulerNo) {
					case 14:
						mMessage = "「はな」";
						break;
					case 15:
						mMessage = "「ゆい」";
						break;
					case 16:
						mMessage = "「あかり」";
						break;
					case 19:
						mMessage = "「しずく」";
						break;
					case 17:
						mPoint = "3000";
						break;
					case 18:
						mPoint = "5000";
						break;
					}
					if (mMessage != string.Empty) {
						SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("<size=25>" + mMessage + "をクリアすると" + System.Environment.NewLine + "開放されます</size>");
					} else if (mPoint != string.Empty) {
						SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("<size=25>「ほのか」で" + System.Environment.NewLine + mPoint + "cmまで到達すると" + System.Environment.NewLine + "開放されます</size>");
					}
					//解放の価格が直接指定されている場合
				if (rulerReleasePoint [_no] != 0 && !GameSaveData.IsRulerUnlock (_no, GameSaveData.ERASER_COLOR_TYPE.NORMAL)) {
						if (GameSaveData.GetRulerPoint () >= rulerReleasePoint [_no]) {
							// Kept in a field because the dialog reaches ReleaseRuler by name and
							// passes no index.
							releaseRulerNo = _no;
							SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog (rulerReleasePoint [_no] + "Pで" + System.Environment.NewLine + "開放しますか？", new GameObject[]{this.gameObject, null}, new string[]{ "ReleaseRuler", string.Empty }, new string[]{ "はい", "いいえ" });
						} else if (AdManager.Instance.IsVideoAdsEffectively ()) {
							SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("<size=25>ポイントが足りません" + System.Environment.NewLine + "動画を見て" + System.Environment.NewLine + "100Pを獲得しますか？</size>", new GameObject[]{this.gameObject, null}, new string[]{ "PlayVideoAdPointWanting", string.Empty }, new string[]{ "はい", "いいえ" });
						} else {
							SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog ("ポイントが足りません");
						}
					}

				}
			} else {
				// Re-tapping the selected ruler keeps its color, and choosing another resets the
				// color to 0.
				if (mSelectRulerNo == _no) {
					Debug.Log ("もう一度選択");
				} else {
					//色を無しに設定
					RulerStatusManager.SetUseEraserColor (0);
				}
				if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.ENDLESS) {
					RulerStatusManager.SetUseRulerNo (_no);
				} else if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.CHALLENGE) {
					RulerStatusManager.SetUseChallengeRulerNo (_no);
				}
			}

			mSelectRulerNo = _no;
			CreateSelectRuler (_no);
		}

		//消しゴムの開放
		private void ReleaseRuler ()
		{
			//消しゴムのオープンデータを保存
			GameSaveData.OpenRuler (releaseRulerNo, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
			// Ruler n uses lockObj[n - 1]. releaseRulerNo is at least 1 here, because it is set
			// only for rulers with a nonzero price.
			lockObj [releaseRulerNo - 1].SetActive (false);
			//ポイントを減らす
			GameSaveData.ReduceRulerPoint (rulerReleasePoint [releaseRulerNo]);

			// The released ruler becomes the saved choice for the current mode, as if it had been
			// tapped while unlocked.
			if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.ENDLESS) {
				RulerStatusManager.SetUseRulerNo (releaseRulerNo);
			} else if (GameSaveData.GetPlayMode () == GameSaveData.PlayMode.CHALLENGE) {
				RulerStatusManager.SetUseChallengeRulerNo (releaseRulerNo);
			}
			//消しゴムの解除演出を表示
			rulerReleaseEffect.gameObject.SetActive (true);
			rulerReleaseEffect.transform.position = rulerButton [releaseRulerNo].transform.position;
			// Parenting the effect to the ruler's frame button makes it move with that frame.
			rulerReleaseEffect.transform.parent = rulerButton [releaseRulerNo].transform;
			rulerReleaseEffect.Play ();

		
		}
		//動画を見ること
		private void PlayVideoAdPointWanting ()
		{
			AdManager.Instance.PlayVideoAd (false,null);
	}

	//ポイントの残りを更新する
	public void UpdatePointNum ()
	{
		pointText.text = GameSaveData.GetRulerPoint ().ToString ();
	}

	//プレイマーカーのStateMachine
	public void StateSelectPlayerNumInit ()
	{
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP);
	}

	public void StateSelectPlayerNum ()
	{
		
	}

	//消しゴムを選択するStateMachine
	public void StateSelectEraserInit ()
	{
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, false);
	}

	public void StateSelectEraser ()
	{

	}

	/// <summary>
	/// Null until CreateSelectRuler first runs. SelectRulerManager reads this every frame to rotate
	/// the preview.
	/// </summary>
	public GameObject GetSelectEraserObject ()
	{
		return mSelectEraserObj;
	}


	/// <summary>
	/// _no must be valid in rulerObj and in SelectRulerManager's 23-entry scale table.
	/// </summary>
	private void CreateSelectRuler (int _no)
	{
		//消しゴムのオブジェクトが存在する場合削除しリセットする
		if (mSelectEraserObj != null) {
			Destroy (mSelectEraserObj);
		}
		//消しゴムを生成し呼び出す
		mSelectEraserObj = (GameObject)Instantiate (rulerObj [_no].gameObject);
		mSelectEraserObj.transform.parent = mSelectRulerAnchor.transform;
		mSelectEraserObj.transform.localPosition = Vector3.zero;
		mSelectEraserObj.transform.localRotation = Quaternion.Euler (45.0f, 260.0f, 45.0f);
		//パックのスケールを調整
		selectRulerManager.SetEraserScale (mSelectEraserObj.transform, _no);
		//選択用オブジェクトについているEffectを削除する
		Destroy (mSelectEraserObj.GetComponent<Rigidbody> ());
		// Strips the Rigidbody and game behaviour from the copy so only its visuals remain.
		Destroy (mSelectEraserObj.GetComponent<MainObjectRuler> ());
		// Every ruler prefab needs a child named Effect. Otherwise FindChild returns null and this
		// line throws.
		Destroy (mSelectEraserObj.transform.FindChild ("Effect").gameObject);

		//コラボ用データ更新
		if ((_no == 12) || (_no == 13)) {
			// Rulers 12 and 13 swap in their own text and icon and show the anchor that holds
			// them, and every other ruler hides it.
			switch (_no) {
			case 12:
				//droperaserテキスト
				collaboText.TextureName = "droperaser_text";
				//droperaserアイコン
				collaboIcon.TextureName = "droperaser_icon";
				break;
			case 13:
				//clusterbattleテキスト
				collaboText.TextureName = "clustar_battle_text";

				//clusterbattleアイコン
				collaboIcon.TextureName = "cluster_battle_icon";
				break;
			}

			clusterBattleAnchor.SetActive(true);
		} else {
			clusterBattleAnchor.SetActive(false);
		}


	}

	private bool IsButtonActive(){
		// True only when no network access, scene fade or tk2d dialog is in progress.
		return (!SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg()&&!SingletonCustom<SceneManager>.Instance.GetFadeFlg ()&&!SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog ());
	}


		//デバッグボタン
		public void DebugButton ()
		{
			// These debug handlers act only when the dialog returns true.
			DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
			DialogManager.Instance.ShowSelectDialog("ポイントを0にします", delegate(bool result) {
				if(result){
					GameSaveData.SetRulerPoint(0);
					UpdatePointNum();
				}
			});
		}

		//デバッグボタン
		public void DebugButton2 ()
		{
		DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
		DialogManager.Instance.ShowSelectDialog("1000ポイント増加します", delegate(bool result) {
			if(result){
				// Adds 510 points and refreshes the display.
				GameSaveData.AddRulerPoint(510);
				UpdatePointNum();
			}
		});
		}
		//デバッグボタン
		public void DebugReleaseSpecial ()
		{
		DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
		DialogManager.Instance.ShowSelectDialog("スペシャル消しゴムをロック"+System.Environment.NewLine+"(ゲーム再起動が必要)", delegate(bool result) {
			if(result){
				// Writes an encrypted 0 under PREF_PUCK_OPEN21 to 24 and PREF_PUCK_OPEN34 to 37,
				// the ranges of the two loops.
				for (int i = 21; i < 25; i++) {
					PlayerPrefs.SetString ("PREF_PUCK_OPEN"+i, EncDec.EncryptString (0.ToString (), GameSaveData.pass));
				}
				for (int i = 34; i < 38 ; i++) {
					PlayerPrefs.SetString ("PREF_PUCK_OPEN"+i, EncDec.EncryptString (0.ToString (), GameSaveData.pass));
				}
			}
		});
		}

		//チャレンジ用スペシャル消しゴム解放
		public void DebugReleaseSpecialChallenge ()
		{
		DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
		DialogManager.Instance.ShowSelectDialog("チャレンジ用スペシャル消しゴムを解放", delegate(bool result) {
			if(result){
			// Writes an encrypted 1 under keys 38 and 39, and DebugRockSpecialChallenge writes 0
			// under the same keys.
			PlayerPrefs.SetString ("PREF_PUCK_OPEN38", EncDec.EncryptString (1.ToString (), GameSaveData.pass));
			PlayerPrefs.SetString ("PREF_PUCK_OPEN39", EncDec.EncryptString (1.ToString (), GameSaveData.pass));
			}
		});
		}

		//チャレンジ用スペシャル消しゴムロック
		public void DebugRockSpecialChallenge ()
		{
		DialogManager.Instance.SetLabel("はい", "いいえ", "Close");
		DialogManager.Instance.ShowSelectDialog("チャレンジ用スペシャル消しゴムをロック"+System.Environment.NewLine+"(ゲーム再起動が必要)", delegate(bool result) {
			if(result){
				PlayerPrefs.SetString ("PREF_PUCK_OPEN38", EncDec.EncryptString (0.ToString (), GameSaveData.pass));
				PlayerPrefs.SetString ("PREF_PUCK_OPEN39", EncDec.EncryptString (0.ToString (), GameSaveData.pass));
			}
		});
		}

		public void ClickScreenShotButton ()
		{
			//ポーズにする
			StateBaseClass.SetPauseFlg (StateBaseClass.PAUSE_LEVEL.GAME);
			SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false);
			// The game pause is set before capture, and nothing here lifts it.
			StartCoroutine (ScreenShot ());
		}

		IEnumerator ScreenShot ()
		{
			// Waits for the end of the frame so the capture reads a fully rendered image, then
			// waits one more frame before handing the saved path to the viewer.
			yield return new WaitForEndOfFrame ();
			string path = SingletonCustom<ScreenShotManager>.Instance.Shot("PNG");
			yield return new WaitForEndOfFrame ();
			SingletonCustom<ScreenShotManager>.Instance.SetTexturePath (path);
			SingletonCustom<ScreenShotManager>.Instance.ShowScreenShot (true);
		}
}
