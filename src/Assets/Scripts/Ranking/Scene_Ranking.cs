/*
 * Runs the ranking scene, which has a selection view and a list view. Start fills the selection
 * view with the local best times, the endless best score and the current challenge record, shows
 * ads, and opens the list at once when a ranking mode is still selected. Each mode button stores
 * its mode in the save data and calls ShowRanking, which requests that ranking from the item
 * manager, sets the heading and character picture and swaps the views. Button handlers and the
 * Escape key do nothing while input is blocked.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// ランキングシーン制御
/// </summary>
public class Scene_Ranking : MonoBehaviour
{
	#region 定数.列挙型
	public enum RANKING_TYPE : int
	{
		CHALLENGE_THIS_TIME = 0,
		CHALLENGE_LAST_TIME,
	};
	#endregion

	#region ローカル変数
    [SerializeField, Header("見出し")]
    private TextMesh mTitle;

    /// <summary>
    /// Static so the current or previous challenge choice survives the scene reload that
    /// ClickChangeButton triggers; Start resets it only when the previous scene was not this one.
    /// </summary>
    private static RANKING_TYPE mRankingType;
	#endregion

	#region インスペクタ設定変数
	[SerializeField, Header("ランキングリスト")]
	private Ranking_ItemManager mItemManager;

    [SerializeField, Header("自分の順位用帯")]
    private Image mMyRankBand;

    [SerializeField, Header("自分の順位用帯画像")]
    private Sprite[] mMyRankBandTex;

	/// <summary>
	/// Indexed by RANKING_TYPE, so it needs at least two entries; ShowRanking shows only the one
	/// matching the current type.
	/// </summary>
	[SerializeField, Header("ランキング切り替えボタン")]
	private GameObject[] mRankChangeButton;

	[SerializeField]
	private GameObject rankObject;

	[SerializeField]
	private GameObject rankSelectObject;

	[SerializeField]
	private TextMesh easyTimeText;

	[SerializeField]
	private TextMesh normalTimeText;

	[SerializeField]
	private TextMesh hardTimeText;

	[SerializeField]
	private TextMesh endlessScoreText;

	[SerializeField]
	private TextMesh challengeTimeText;

	[SerializeField]
	private TextMesh veryHardTimeText;

	[SerializeField]
	private tk2dSpriteController girlSprite;

	[SerializeField]
	private tk2dButtonController backButton;
	#endregion

	#region 関数(キーワード順)
	/// <summary>
	/// スタート時
	/// </summary>
	private void Start()
	{
		if (!SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.RANKING))
		{
			mRankingType = RANKING_TYPE.CHALLENGE_THIS_TIME;
		}

		rankObject.SetActive(false); 
		rankSelectObject.SetActive(true);

		double minTime = GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY);
		// Times above 3599 seconds (59:59) are shown as 00:00.00; otherwise the seconds become a
		// DateTime offset, for example 83.456 rounds to 83456 ms and formats as 01:23.45, since ff
		// keeps hundredths.
		if (minTime > 3599)
		{
			easyTimeText.text = "00:00.00";
		}
		else
		{
			DateTime time = new DateTime().AddMilliseconds(Math.Round(minTime * 1000));
			easyTimeText.text = time.ToString("mm:ss.ff");
		}

		minTime = GameSaveData.GetBestTime(GameSaveData.PlayMode.NORMAL);
		if (minTime > 3599)
		{
			normalTimeText.text = "00:00.00";
		}
		else
		{
			DateTime time = new DateTime().AddMilliseconds(Math.Round(minTime * 1000));
			normalTimeText.text = time.ToString("mm:ss.ff");
		}

		minTime = GameSaveData.GetBestTime(GameSaveData.PlayMode.HARD);
		if (minTime > 3599)
		{
			hardTimeText.text = "00:00.00";
		}
		else
		{
			DateTime time = new DateTime().AddMilliseconds(Math.Round(minTime * 1000));
			hardTimeText.text = time.ToString("mm:ss.ff");
		}

		minTime = GameSaveData.GetBestTime(GameSaveData.PlayMode.VERY_HARD);
		if (minTime > 3599)
		{
			veryHardTimeText.text = "00:00.00";
		}
		else
		{
			DateTime time = new DateTime().AddMilliseconds(Math.Round(minTime * 1000));
			veryHardTimeText.text = time.ToString("mm:ss.ff");
		}

		// The endless best is shown as a plain number, while the challenge record arrives from the
		// network singleton as text ready to display.
		endlessScoreText.text = GameSaveData.GetEndlessMaxScore().ToString();

		challengeTimeText.text = SingletonCustom<NiftyNetwork>.Instance.GetNowChallengeRecord();

        AdManager.Instance.ShowInterstitial(AdManager.INTERSTITIAL_TYPE.RESULT);
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);

        // タイトルから戻ってきた時に表示
        if (GameSaveData.GetSelectRanking() != GameSaveData.PlayMode.NONE)
        {
            ShowRanking();
        }
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// Escape mirrors the on-screen buttons: from the selection view it goes to the title
		// scene, and from the list view it acts as the back button.
		if (Input.GetKeyDown(KeyCode.Escape) && IsButtonActive())
		{
			if (rankSelectObject.activeSelf)
			{
				ClickTitleButton();
			}
			else
			{
				ClickBackButton();
			}
		}
	}

	/// <summary>
	/// お花ボタン押下時
	/// </summary>
	private void ClickEasyButton()
	{
		// Each mode button follows the same pattern: ignore the press while input is blocked, play
		// the OK sound, store the mode so ShowRanking and the rows read it, then open the list.
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.EASY);
		ShowRanking();
	}

	/// <summary>
	/// ゆいボタン押下時
	/// </summary>
	private void ClickNormalButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.NORMAL);
		ShowRanking();
	}

	/// <summary>
	/// あかりボタン押下時
	/// </summary>
	private void ClickHardButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.HARD);
		ShowRanking();
	}

	/// <summary>
	/// エンドレスモードボタン押下時
	/// </summary>
	private void ClickEndlessButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.ENDLESS);
		ShowRanking();
	}

	/// <summary>
	/// しずくボタン押下時
	/// </summary>
	private void ClickVeryHardButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.VERY_HARD);
		ShowRanking();
	}

	

	/// <summary>
	/// チャレンジモードボタン押下時
	/// </summary>
	private void ClickChallengeButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.CHALLENGE);
		ShowRanking();
	}

	/// <summary>
	/// モード選択に戻る
	/// </summary>
	public void ClickBackButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

        // When the previous scene was not mode select, the preference set by the result screen
        // decides the target: 0 reloads this scene, and any other value goes to the main scene.
        if (!SingletonCustom<SceneManager>.Instance.CheckPrevScene(SceneManager.SCENE_TYPE.MODE_SELECT))
        {
            if (PlayerPrefs.GetInt(ResultManager.PREF_RANKING_FROM_RESULT, 0) == 0)
            {
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING, false, false, LoadingManager.FADE_TYPE.OUT);
            }
            else
            {
                SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MAIN, false, false, LoadingManager.FADE_TYPE.OUT);
            }
        }
        else
        {
            SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.MODE_SELECT, false, false, LoadingManager.FADE_TYPE.OUT);
        }

		// Once the selection is cleared, Start shows the selection view rather than reopening a
		// list the next time this scene loads.
		GameSaveData.SetSelectRanking(GameSaveData.PlayMode.NONE);
	}

	public void ClickTitleButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.TITLE, false, false, LoadingManager.FADE_TYPE.OUT);
	}

	public void ClickPrivacyPolicyButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);
		Application.OpenURL("https://mb.api.cloud.nifty.com/2013-09-01/applications/YOUR_APPLICATION_ID/publicFiles/agreement_all.html");
	}

	/// <summary>
	/// 変更ボタン押下時
	/// </summary>
	public void ClickChangeButton()
	{
		if (!IsButtonActive())
		{
			return;
		}

		// Flips between the current and previous challenge ranking, then reloads this scene; the
		// static type and the still-selected challenge mode make Start show the other list.
		if (mRankingType == RANKING_TYPE.CHALLENGE_THIS_TIME)
		{
			mRankingType = RANKING_TYPE.CHALLENGE_LAST_TIME;
		}
		else if (mRankingType == RANKING_TYPE.CHALLENGE_LAST_TIME)
		{
			mRankingType = RANKING_TYPE.CHALLENGE_THIS_TIME;
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1);

		SingletonCustom<SceneManager>.Instance.NextScene(SceneManager.SCENE_TYPE.RANKING, false, false, LoadingManager.FADE_TYPE.OUT);
	}

	/// <summary>
	/// ランキングの表示
	/// </summary>
	private void ShowRanking()
	{
        // エンドレスモードとチャレンジモードで呼び出す関数が違う
        if (GameSaveData.GetSelectRanking() != GameSaveData.PlayMode.CHALLENGE)
        {
            mItemManager.RequestGetRank(GameSaveData.GetSelectRanking());
        }
        else
        {
            // true requests the current challenge ranking and false the previous one.
            mItemManager.RequestGetChallengeRank(mRankingType == RANKING_TYPE.CHALLENGE_THIS_TIME);

            for (int i = 0; i < mRankChangeButton.Length; i++)
            {
                mRankChangeButton[i].SetActive(false);
            }

            mRankChangeButton[(int)mRankingType].SetActive(true);
        }

		switch (GameSaveData.GetSelectRanking())
		{
			// お花キャラクタ版のランキング見出しに変える
			case GameSaveData.PlayMode.EASY:
				mTitle.text = "はなランキング";
				break;
			// ゆいキャラクタ版のランキング見出しに変える
			case GameSaveData.PlayMode.NORMAL:
				mTitle.text = "ゆいランキング";
				break;
			// あかりキャラクタ版のランキング見出しに変える
			case GameSaveData.PlayMode.HARD:
				mTitle.text = "あかりランキング";
				break;
			// エンドレスモードのランキング見出しに変える
			case GameSaveData.PlayMode.ENDLESS:
				mTitle.text = "ほのかランキング" + System.Environment.NewLine + "<size=30>（エンドレスモード）</size>";
				break;
			// しずくキャラクタ版のランキング見出しに変える
			case GameSaveData.PlayMode.VERY_HARD:
				mTitle.text = "しずくランキング";
				break;
			case GameSaveData.PlayMode.CHALLENGE:
				switch (mRankingType)
				{
					// 今回のチャレンジモードのランキング見出しに変える
					case RANKING_TYPE.CHALLENGE_THIS_TIME:
                        mTitle.text = "今回のチャレンジ" + System.Environment.NewLine + "ランキング";
						break;
					// 前回のチャレンジモードのランキング見出しに変える
					case RANKING_TYPE.CHALLENGE_LAST_TIME:
						mTitle.text = "前回のチャレンジ" + System.Environment.NewLine + "ランキング";
						break;
				}
				break;
		}

		// The character picture's texture name ends in the mode's integer value.
		girlSprite.TextureName = "ranking_girl_" + ((int)GameSaveData.GetSelectRanking()).ToString();

		// The list view replaces the selection view; ClickBackButton leaves it by changing scene.
		rankObject.SetActive(true);
		rankSelectObject.SetActive(false);
    }

	/// <summary>
	/// ボタン押下可能かチェック
	/// </summary>
	private bool IsButtonActive()
	{
		// All three conditions must be clear, so for example the retry dialog after a failed fetch
		// blocks every button until it is answered.
		return !SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg() && !SingletonCustom<SceneManager>.Instance.GetFadeFlg() && !SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog();
	}
    #endregion
}
