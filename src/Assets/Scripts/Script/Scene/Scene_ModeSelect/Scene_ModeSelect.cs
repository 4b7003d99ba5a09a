/*
 * Drives the mode-select screen. Each mode button stores the chosen play mode, hides the buttons
 * and starts the girl's voice and phone message, so only one choice goes through; ChangeMainScene
 * and ChangeRulerSelectScene later switch scenes. In challenge mode, Resume instead fetches the
 * day's stage over the network and picks a random course girl before the message, and a failed
 * fetch opens a retry-or-return dialog. Buttons, Escape and mode choices are ignored while a
 * network call, fade or dialog is active.
 */
using UnityEngine;
using System;

//----------------------------
// モード選択シーン制御クラス
//----------------------------
public class Scene_ModeSelect : StateBaseClass
{
	//モードボタンのルート（選択後・チャレンジ中は隠す）
	[SerializeField]
	private GameObject modeButtonAnchor;

	//モードを選んだか（メッセージ再生中）
	private bool isSelectMode;

	public override void Resume()
	{
		// Resume runs on each enable, so the choice guard and the buttons are reset every time
		// this screen becomes active again.
		isSelectMode = false;
		modeButtonAnchor.SetActive(true);

		//この画面からは1人用
		PlayerPrefs.SetInt(Define.SINGLE_MODE_FLG, 1);

		//チャレンジはその日のステージを取得してから始める
		if (GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE)
		{
			// In challenge mode the buttons stay hidden and the guard is set, so no mode button
			// can start a second message while the stage loads.
			isSelectMode = true;
			modeButtonAnchor.SetActive(false);
			CallChallengeStage();
		}
	}

	private void Update()
	{
		base.Update();
		if (Input.GetKeyDown(KeyCode.Escape) && IsButtonActive())
		{
			ClickReturnButton();
		}
	}

	//モードボタン
	private void ClickEasyButton()
	{
		SelectMode(GameSaveData.PlayMode.EASY);
	}

	private void ClickNormalButton()
	{
		SelectMode(GameSaveData.PlayMode.NORMAL);
	}

	private void ClickHardButton()
	{
		SelectMode(GameSaveData.PlayMode.HARD);
	}

	private void ClickVeryHardButton()
	{
		SelectMode(GameSaveData.PlayMode.VERY_HARD);
	}

	private void ClickEndlessButton()
	{
		SelectMode(GameSaveData.PlayMode.ENDLESS);
	}

	//モードを決めて女の子とのメッセージを始める
	private void SelectMode(GameSaveData.PlayMode _mode)
	{
		// The guard is cleared only in Resume, so a second tap after a choice does nothing.
		if (isSelectMode || !IsButtonActive())
		{
			return;
		}

		isSelectMode = true;
		modeButtonAnchor.SetActive(false);
		GameSaveData.SetPlayMode(_mode);
		StartMessage(_mode);

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK02);
	}

	private void StartMessage(GameSaveData.PlayMode _girl)
	{
		SingletonCustom<GirlVoiceManager>.Instance.Play(_girl, GirlVoiceManager.VOICE_INDEX.MODE_SELECT);
		SingletonCustom<PhoneMessageManager>.Instance.PlayMessage();
	}

	//戻るボタン
	private void ClickReturnButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE);
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01);
	}

	//チャレンジのステージ取得
	private void CallChallengeStage()
	{
		SingletonCustom<NiftyNetwork>.Instance.CallChallengeStage(true, CallbackChallengeStage);
	}

	private void CallbackChallengeStage(NiftyNetwork.StageData _value)
	{
		if (!_value.success)
		{
			// The dialog calls these two methods on this object by name, CallChallengeStage to
			// retry and ClickReturnButton to go back, so renaming either breaks the dialog.
			SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog("通信に失敗しました" + Environment.NewLine + "再送信しますか？", new GameObject[] { gameObject, gameObject }, new string[] { "CallChallengeStage", "ClickReturnButton" }, new string[] { "はい", "いいえ" });
			return;
		}

		//その日のステージと乗っ取り先の女の子（コースの女の子からランダム）
		GameSaveData.SetChallengeStageData(_value.stageData);
		// The int Random.Range excludes its upper bound, so the girl is any mode before CHALLENGE
		// in PlayMode order.
		GameSaveData.SetChallengeGirlMode((GameSaveData.PlayMode)UnityEngine.Random.Range(0, (int)GameSaveData.PlayMode.CHALLENGE));
		StartMessage(GameSaveData.GetChallengeGirlMode());
	}

	//メッセージが終わった時（PhoneMessageManager から）
	public void ChangeMainScene()
	{
		// A fresh start clears the continue and challenge-start flags before switching to the main
		// scene.
		GameSaveData.SetContinueFlg(false);
		Scene_Main.SetChallengeStartFlg(false);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN);
	}

	public void ChangeRulerSelectScene()
	{
		Scene_Main.SetChallengeStartFlg(false);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.RULER_SELECT);
	}

	private bool IsButtonActive()
	{
		return !SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() && !SingletonCustom<SceneManager>.Instance.GetFadeFlg() && !SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog();
	}
}
