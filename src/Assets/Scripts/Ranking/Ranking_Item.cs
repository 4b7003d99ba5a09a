/*
 * Fills one ranking row: SetData writes the rank, the name and either a time or a distance with a
 * ruler depending on the selected ranking mode, and shows the own-rank band and a crown when they
 * are given.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ranking_Item : MonoBehaviour
{
	#region インスペクタ設定変数
    [SerializeField, Header("順位")]
    private Text mRank;

    [SerializeField, Header("名前")]
    private Text mScore;

    [SerializeField, Header("クリア時間")]
    private Text mDate;

    [SerializeField, Header("到達距離")]
    private Text mDistance;

    [SerializeField, Header("定規")]
    private Image mRuler;

    [SerializeField, Header("自分の順位用帯")]
    private Image mMyRankBand;

    [SerializeField, Header("王冠")]
    private Image mCrown;
    #endregion

    #region パブリック関数
    /// <summary>
    /// ランキング情報の設定
    /// </summary>
    public void SetData(int _rank, string _name, string _time, Sprite _ruler, int _distance, Sprite _myRankBand, Sprite _crown)
    {
        // Rank -1 or lower leaves the rank blank, above 9999 shows the out-of-rank label (with a
        // smaller font in English), and anything else shows the number itself, so 0 shows "0".
        if (_rank <= -1)
        {
            mRank.text = string.Empty;
        }
        else if (_rank > 9999)
        {
            mRank.text = "ランク外";

            if (Define.IsEnglishLanguage())
            {
                mRank.fontSize = 22;
            }
        }
        else
        {
            mRank.text = _rank.ToString();
        }

        // In English the unregistered-name label is moved left to x = -180.
        if (Define.IsEnglishLanguage() && _name == "未登録")
        {
            mScore.rectTransform.SetLocalPositionX(-180);
        }

        mScore.text = _name;

		if (GameSaveData.GetSelectRanking() != GameSaveData.PlayMode.ENDLESS)
		{
			mDate.text = _time;
			mDate.gameObject.SetActive(true);
			mDistance.gameObject.SetActive(false);
		}
		else
		{
			mDistance.text = _distance + " cm";
			mRuler.sprite = _ruler;
			mRuler.gameObject.SetActive(true);
			mDate.gameObject.SetActive(false);
			mDistance.gameObject.SetActive(true);
		}

		// Endless rows show the distance as "N cm" with a ruler, challenge rows show the time with
		// a ruler, and every other mode shows only the time.
		if (GameSaveData.GetSelectRanking() == GameSaveData.PlayMode.ENDLESS)
		{
			mDistance.text = _distance + " cm";
			mRuler.sprite = _ruler;
			mRuler.gameObject.SetActive(true);
			mDate.gameObject.SetActive(false);
			mDistance.gameObject.SetActive(true);
		}
		else if (GameSaveData.GetSelectRanking() == GameSaveData.PlayMode.CHALLENGE)
		{
			mDate.text = _time;
			mRuler.sprite = _ruler;
			mRuler.gameObject.SetActive(true);
			mDate.gameObject.SetActive(true);
			mDistance.gameObject.SetActive(false);
		}
		else
		{
			mDate.text = _time;
			mDate.gameObject.SetActive(true);
			mDistance.gameObject.SetActive(false);
		}

        // A null band sprite hides the band, which is how rows other than the player's own are
        // drawn.
        if (_myRankBand != null)
        {
            mMyRankBand.sprite = _myRankBand;
            mMyRankBand.gameObject.SetActive(true);
        }
        else
        {
            mMyRankBand.gameObject.SetActive(false);
        }

        // Ranks 1 to 3 swap the rank text for the crown sprite; the object named MyRank keeps its
        // text visible anyway.
        if (_rank == 1 || _rank == 2 || _rank == 3)
        {
            mCrown.sprite = _crown;
            mCrown.gameObject.SetActive(true);
            mRank.gameObject.SetActive(false);
        }
        else
        {
            mCrown.gameObject.SetActive(false);
            mRank.gameObject.SetActive(true);
        }

        // あなたの順位テキストだけはいつでも表示
        if (mRank.gameObject.name == "MyRank")
        {
            mRank.gameObject.SetActive(true);
        }
    }
    #endregion
}
