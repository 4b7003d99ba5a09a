/*
 * Stores a stage piece's anchors and bookkeeping. Awake looks up child transforms named
 * AnchorStart and AnchorEnd, while the challenge anchors come from serialized fields. The stage
 * number and type are set from outside and read back through plain getters.
 */
using UnityEngine;

public class ChallengeStageObject : MonoBehaviour {

	public enum STAGE_TYPE{
		NORMAL = 0,		//通常
		BETWEEN,		//間に入れるオブジェクト
		RANDOM			//ランダム出現
	};

	private Transform startAnchor;		//スタート位置のアンカー
	private Transform endAnchor;		//ゴール位置のアンカー
	public Transform[] stageObject;

	[SerializeField]
	private Transform challengeStartAnchor;		//チャレンジ用のスタート位置アンカー
	[SerializeField]
	private Transform challengeGoalAnchor;		//チャレンジ用のゴール位置アンカー

	private int mStageNo;
	private STAGE_TYPE stageType;

	void Awake () {
		// FindChild searches direct children only and gives null when no child has that name.
		startAnchor = this.transform.FindChild("AnchorStart");
		endAnchor = this.transform.FindChild("AnchorEnd");
	}

	//スタート位置取得
	public Transform GetStartAnchor () {
		return startAnchor;
	}

	//ゴール位置取得
	public Transform GetEndAnchor () {
		return endAnchor;
	}
	
	//ステージ番号を保存
	public void SetStageNo(int _no)
	{
		mStageNo = _no;
	}
	
	//ステージ番号を取得
	public int GetStageNo()
	{
		return mStageNo;
	}

	//ステージのタイプを保存
	public void SetStageType(STAGE_TYPE _stageType){
		stageType = _stageType;
	}

	//ステージを取得
	public STAGE_TYPE GetStageType(){
		return stageType;
	}

	//チャレンジ用のスタート場所取得
	public Transform GetChallengeStartAnchor () {
		return challengeStartAnchor;
	}
	
	//チャレンジ用のゴール場所取得
	public Transform GetChallengeGoalAnchor () {
		return challengeGoalAnchor;
	}
}
