/*
 * Debug screen for the NiftyNetwork singleton and a stamina counter kept in PlayerPrefs. Each
 * second Update asks for pending healing, adds it with a cap of STAMINA_MAX and tells NiftyNetwork
 * whether stamina is now full. It also redraws stamina and the clock every frame. Click handlers
 * start stage and ranking requests, each passing one of the Callback methods. Those callbacks
 * write a status line and, on success only, show or log the returned data.
 */
using UnityEngine;

public class TestNetwork : MonoBehaviour {

	[SerializeField]
	private TextMesh stateText;


	[SerializeField]
	private TestData[] stageData;
	[SerializeField]
	private TestData otherStageData;
	[SerializeField]
	private bool ClearFlg;
	[SerializeField]
	private bool RecommendFlg;
	[SerializeField]
	private string ChooseStageId = string.Empty;
	[SerializeField]
	private int PlayNum = 1;
	[SerializeField]
	private TextMesh staminaText;
	[SerializeField]
	private TextMesh waitText;

	[SerializeField]
	private TextMesh clockText;

	[SerializeField]
	private TextMesh idText;

	/// <summary>
	/// Stamina key; a missing key reads as 0.
	/// </summary>
	private string DEFINE_STAMINA = "DEFINE_STAMINA_TEST3";
	private float intervalTime;
	private int STAMINA_MAX = 5;
	private void Start(){
		// GetString yields an empty string when no creator ID was saved.
		idText.text = PlayerPrefs.GetString("DEFINE_CREATOR_ID");
	}

	private void Update(){
		intervalTime += Time.deltaTime;
		// The timer resets after every poll, whether or not anything healed.
		if (intervalTime >= 1) {
			int heal = SingletonCustom<NiftyNetwork>.Instance.StaminaHeal () ;
			if(heal > 0){
				StaminaPlus(heal);
				// Read again after StaminaPlus so the full check sees the capped value: stamina 3
				// with heal 4 stores 5, and StaminaHealed(4, true) follows.
				int stamina = PlayerPrefs.GetInt(DEFINE_STAMINA);
				//回復しきった場合
				if(stamina >= STAMINA_MAX){
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(heal,true);
				}
				else{
					SingletonCustom<NiftyNetwork>.Instance.StaminaHealed(heal,false);
				}
			}
			intervalTime = 0;
		}
		if (Input.GetKey (KeyCode.Escape)) {
			Application.Quit ();
		}

		staminaText.text = "x" +  PlayerPrefs.GetInt(DEFINE_STAMINA);

		// Shows the clock's hour, minute and second, calling GetClock once for each part.
		clockText.text = SingletonCustom<NiftyNetwork>.Instance.GetClock().Hour + "時" + SingletonCustom<NiftyNetwork>.Instance.GetClock().Minute + "分" + SingletonCustom<NiftyNetwork>.Instance.GetClock().Second + "秒";
	}

	private void ClickStartStamina(){
		SingletonCustom<NiftyNetwork>.Instance.StaminaDamage();
	}

	private void StaminaPlus(int heal){
		int stamina = PlayerPrefs.GetInt(DEFINE_STAMINA);
		stamina += heal;
		// Clamp so healing never lifts stamina above STAMINA_MAX.
		if(stamina > STAMINA_MAX){
			stamina = STAMINA_MAX;
		}
		PlayerPrefs.SetInt (DEFINE_STAMINA, stamina);
	}

	private void ClickStaminaMinus(){
		int stamina = PlayerPrefs.GetInt(DEFINE_STAMINA);
		// Stamina is not stored below 0, yet StaminaDamage is reported either way.
		if (stamina > 0) {
			PlayerPrefs.SetInt(DEFINE_STAMINA,stamina - 1);
		}
		SingletonCustom<NiftyNetwork>.Instance.StaminaDamage();
	}

	private void ClickChallengeStage(){
		// The click does nothing while GetAccessFlg returns true.
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}
		ChallengeStage ();
	}
	
	private void ClickSendRank(){
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}
		SendRank ();
	}

	private void ClickGetRank(){
		if (SingletonCustom<NiftyNetwork>.Instance.GetAccessFlg ()) {
			return;
		}
		GetRank ();
	}
	
	public void ChallengeStage(){
		stateText.text = "チャレンジステージを探しています...";
		SingletonCustom<NiftyNetwork>.Instance.CallChallengeStage(true,CallbackGetStage);
	}

	public void SendRank(){
		stateText.text = "ランクを送信中...";
		// Sends fixed sample arguments; the reply arrives in CallbackSendRank.
		SingletonCustom<NiftyNetwork>.Instance.CallSendRank ("たまごやき","00:03.40",new int[]{1,2},892,true,CallbackSendRank,GameSaveData.PlayMode.NONE);
	}

	public void GetRank(){
		stateText.text = "ランクを受信中..";
		SingletonCustom<NiftyNetwork>.Instance.CallGetChallengeRank (true,true,CallbackGetRank);
	}

	public void CallbackGetStageData(NiftyNetwork.MyStageData value){
		if (value.success) {
			stateText.text = "ステージを取得しました";
		} else {
			// On failure return before touching any labels, as every callback here does.
			stateText.text = "通信に失敗しました";
			return;
		}
		// Each returned stage fills the stageData slot with the same index, so stageData needs at
		// least as many entries as stageList.
		for(int i = 0; i < value.stageList.Length;i++){
			stageData[i].creatorId.text = "製作者ID:" + value.stageList[i].creatorId;
			stageData[i].stageData.text = "ステージデータ:" + value.stageList[i].stageData;
		}
	}
	
	public void CallbackSendStageData(NiftyNetwork.MyStageData value){
		if (value.success) {
			stateText.text = "ステージを登録しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
	}

	public void CallbackGetStage(NiftyNetwork.StageData value){
		if (value.success) {
			stateText.text = "ステージが見つかりました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
		// Only the creator ID and the stage data are shown for the found stage.
		otherStageData.creatorId.text = "製作者ID:" + value.creatorId;
		otherStageData.stageData.text = "ステージデータ:" + value.stageData;
	}

	public void CallbackEndGame(NiftyNetwork.StageData value){
		if (value.success) {
			stateText.text = "結果を送信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
	}
	
	public void CallbackSendRank(NiftyNetwork.ReturnSendRank value){
		if (value.success) {
			stateText.text = "ランクを送信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
	}

	public void CallbackRetryTime(NiftyNetwork.ReturnTime value){
		if (value.success) {
			stateText.text = "ランクを送信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
	}

	public void CallbackGetRank(NiftyNetwork.ReturnGetRank value){
		if (value.success) {
			stateText.text = "ランクを受信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
		// Logs the first value.count entries of rankList, then the caller's own rank.
		for (int i = 0; i < value.count;i++){
			int no = value.rankList[i].num;
			string name = value.rankList[i].userName;
			string record = value.rankList[i].record;
			Debug.Log(no + ". " + name + " " + record);
		}
		Debug.Log ("MyRank;" + value.myRank.num);
		Debug.Log ("MyRank;" + value.myRank.userName);
		Debug.Log ("MyRank;" + value.myRank.record);
	}

	public void CallbackServer(NiftyNetwork.ReturnServer value){
		if (value.success) {
			stateText.text = "サーバーデータを受信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
		Debug.Log ("android:" + value.android + "iOS" + value.ios + "message:" + value.message + " state:" + value.state + "maxRanking" + value.maxRanking);
	}

	public void CallbackSupport(NiftyNetwork.ReturnSupport value){
		if (value.success) {
			stateText.text = "サポートを受信しました";
		} else {
			stateText.text = "通信に失敗しました";
			return;
		}
		Debug.Log ("point:" + value.point);
	}
}
