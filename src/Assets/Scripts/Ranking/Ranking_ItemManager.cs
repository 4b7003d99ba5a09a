/*
 * Feeds a recycled scroll list with ranking rows fetched over the network. A Request method asks
 * the network singleton for a ranking, and CallbackGetRank copies the entries into four parallel
 * lists, fills the player's own row and sets mInitFlg; OnPostSetupItems then hooks OnUpdateItem
 * and sizes the content to the entry count. Until mInitFlg is set, both scroll callbacks return at
 * once. A failed request opens a retry dialog whose buttons call RestartConnect or CancelConnect
 * by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(InfiniteScroll))]
public class Ranking_ItemManager : UIBehaviour, IInfiniteScrollSetup
{
    [SerializeField]
    private ScrollRect scrollRect;

	/// <summary>
	/// Parallel lists indexed by zero-based list position: entry i is rank i + 1.
	/// </summary>
	private List<string> mNameList = new List<string>();
	private List<string> mTimeList = new List<string>();
	private List<int> mRulerNoList = new List<int>();
	private List<int> mDistanceList = new List<int>();
	private bool mInitFlg;
    /// <summary>
    /// Kept so a retry repeats the same current-or-previous challenge request.
    /// </summary>
    private bool mToday;

    #region インスペクタ設定変数
    [SerializeField, Header("定規画像データ")]
	private RulerSpriteData rulerSpriteData;

	[SerializeField, Header("スクロールリスト")]
	private InfiniteScroll mInfiniteScroll;

	[SerializeField, Header("自分の順位用帯画像")]
	private Sprite[] mMyRankBandTex;

	private int mMyRankNum;

	[SerializeField, Header("自分の順位")]
	private Ranking_Item mMyRank;

	[SerializeField, Header("王冠画像")]
	private Sprite[] crownSprite;
	#endregion

	/// <summary>
	/// 開始
	/// </summary>
	protected override void Awake()
	{
		base.Awake();

		mInitFlg = false;

        // Placeholder own row until data arrives: rank 0 shows as "0" and the default DateTime
        // formats as 00:00.00.
        mMyRank.SetData(0, "", new DateTime().ToString("mm:ss.ff"), rulerSpriteData.GetRulerSprite(0), 0, null, null);
	}

    /// <summary>
    /// チャレンジモードのランキング取得
    /// </summary>
    /// <param name="_today"></param>
    public void RequestGetChallengeRank(bool _today = true)
    {
        mToday = _today;
        SingletonCustom<NiftyNetwork>.Instance.CallGetChallengeRank(
            _today,
            true,
            new NiftyNetwork.CompleteGetRank(CallbackGetRank)
        );
    }

	/// <summary>
	/// ランキング取得
	/// </summary>
	/// <param name="_mode"></param>
	public void RequestGetRank(GameSaveData.PlayMode _mode)
	{
		SingletonCustom<NiftyNetwork>.Instance.CallGetRank(
			_mode,
			true,
			new NiftyNetwork.CompleteGetRank(CallbackGetRank)
		);
	}

	/// <summary>
	/// ランキング取得のコールバック
	/// </summary>
	/// <param name="value"></param>
	public void CallbackGetRank(NiftyNetwork.ReturnGetRank value)
	{
		if (!value.success)
		{
            SingletonCustom<Tk2dDialogManager>.Instance.OpenDialog(
                "通信に失敗しました" + System.Environment.NewLine + "再送信しますか?", 
                new GameObject[] { gameObject, gameObject },
                new string[] { "RestartConnect", "CancelConnect" },
                new string[] { "はい", "いいえ" }
            );
            return;
		}

		mNameList.Clear();
		mTimeList.Clear();
		mRulerNoList.Clear();
		mDistanceList.Clear();

        Debug.Log("value.count" + value.count);
		// Chooses which rulerNo element to read: 1 for challenge, 0 for endless and every other
		// mode.
		int mode = 0;
		if (GameSaveData.GetSelectRanking() == GameSaveData.PlayMode.ENDLESS)
		{
			mode = 0;
		}
		else if (GameSaveData.GetSelectRanking() == GameSaveData.PlayMode.CHALLENGE)
		{
			mode = 1;
		}

		for (int i = 0; i < value.count; i++)
		{
			mNameList.Add(value.rankList[i].userName);
			mTimeList.Add(value.rankList[i].record);
			mRulerNoList.Add(value.rankList[i].rulerNo[mode]);
			mDistanceList.Add(value.rankList[i].distance);
		}

        mInitFlg = true;

		mMyRankNum = value.myRank.num;

		// A rank of -1 shows the unregistered label; ranks 1 to 3 also get crownSprite[rank - 1],
		// so rank 2 gets element 1.
		mMyRank.SetData(value.myRank.num, value.myRank.num == -1 ? "未登録" : "あなたの順位", value.myRank.record, rulerSpriteData.GetRulerSprite(value.myRank.rulerNo[mode]), value.myRank.distance, null, value.myRank.num >= 1 && value.myRank.num <= 3 ? crownSprite[value.myRank.num - 1] : null);

        mInfiniteScroll.enabled = true;

		// Called directly because the scroll's own setup call returns early while mInitFlg is
		// still false.
		OnPostSetupItems();
	}

	private void RestartConnect()
	{
		if (GameSaveData.GetSelectRanking() == GameSaveData.PlayMode.CHALLENGE)
		{
            RequestGetChallengeRank(mToday);
		}
		else
		{
			RequestGetRank(GameSaveData.GetSelectRanking());
		}
    }

    private void CancelConnect()
    {
        Debug.Log("再送信しない");
    }

    public void OnPostSetupItems()
    {
        if (!mInitFlg)
        {
            return;
        }

        InfiniteScroll infiniteScroll = GetComponent<InfiniteScroll>();

        infiniteScroll.onUpdateItem.AddListener(OnUpdateItem);

        // スクロール可能とする
        scrollRect.movementType = ScrollRect.MovementType.Elastic;

        // スクロール範囲の大きさをリストの数に合わせる
        RectTransform rect = GetComponent<RectTransform>();
        Vector2 sizeDelta = rect.sizeDelta;
        // Content height is one item per entry, for example an item scale of 100 and 50 entries
        // give 5000.
        sizeDelta.y = infiniteScroll.ItemScale * mNameList.Count;
        rect.sizeDelta = sizeDelta;
    }

    /// <summary>
    /// Raises the update item event.
    /// </summary>
    /// <param name="rankCount">Rank count.</param>
    /// <param name="obj">Object.</param>
    public void OnUpdateItem(int rankCount, GameObject obj)
    {
        if (!mInitFlg)
        {
            return;
        }

        // rankCount is a zero-based index; slots past the fetched entries are hidden instead of
        // filled.
        if (rankCount < 0 || rankCount >= mNameList.Count)
        {
            obj.SetActive(false);
            return;
        }

        Sprite crown = null;

        if (rankCount + 1 == 1)
        {
            crown = crownSprite[0];
        }
        else if (rankCount + 1 == 2)
        {
            crown = crownSprite[1];
        }
        else if (rankCount + 1 == 3)
        {
            crown = crownSprite[2];
        }

        obj.GetComponent<Ranking_Item>().SetData(
            rankCount + 1,
            mNameList[rankCount],
            mTimeList[rankCount],
            rulerSpriteData.GetRulerSprite(mRulerNoList[rankCount]),
            mDistanceList[rankCount],
            mMyRankNum - 1 == rankCount ? mMyRankBandTex[0] : null, crown);

        obj.SetActive(true);
    }
}
