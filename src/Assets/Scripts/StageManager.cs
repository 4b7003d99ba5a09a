/*
 * Builds the course of stage prefabs that the player's ruler travels along, extends it as the
 * ruler moves, and saves or restores it. Start loads the prefab set for the play mode, and these
 * arrays must be filled before CreateEndlessStage runs. CreateEndlessStage calls CreateFirstStage
 * to place the opening stages, then creates the ruler. CreateNextStage is then fed the ruler
 * position to add stages ahead and drop old ones. SaveGameObject writes the layout to PlayerPrefs
 * for CreateFirstStage to rebuild when the continue flag is set. All of them share the
 * mStageObject slot window and the creation counters, and each reads the play mode from
 * GameSaveData.
 */
using UnityEngine;


///<summary>
///定規を生成するクラス
///フィールドや次のステージを生成を行う
/// </summary>
public class StageManager :  MonoBehaviour {

	/// <summary>
	/// Used only as named int constants: per-mode stage counts, endless pool sizes and the course
	/// distances returned by GetDistanceMax. The zero entries for Endless and Challenge only keep
	/// their positions in mStageGroupFixedNum, since those modes take separate paths in Start and
	/// CreateNextStage.
	/// </summary>
	enum STAGE_OBJECT{
		STAGE_OBJECT_EASY_MAX = 5,
		STAGE_OBJECT_NORMAL_MAX = 11,
		STAGE_OBJECT_HARD_MAX = 13,
		STAGE_OBJECT_ENDLESS_MAX = 0,
		STAGE_OBJECT_CHALLENGE_MAX = 0,
		STAGE_OBJECT_VERYHARD_MAX = 15,
		STAGE_OBJECT_MAX = 51,
		BETWEEN_STAGE_OBJECT_MAX = 4,
		RANDOM_STAGE_OBJECT_MAX = 3,
		DISTANCE_EASY_MAX = 960,
		DISTANCE_NORMAL_MAX = 2185,
		DISTANCE_HARD_MAX = 4530,
		DISTANCE_VERYHARD_MAX = 5395,
	}

	/// <summary>
	/// Gap in world z between one stage's end anchor and the next stage's start anchor.
	/// </summary>
	private static float STAGE_CREATE_INTERVAL = 2f;

	[SerializeField]
	private MainObjectRuler[] rulerPrefab;
	[SerializeField]
	private MainObjectRuler[] endlessRulerPrefab;
	/// <summary>
	/// Holds the single ruler created by CreateEndlessStage, which is handed to PlayerManager and
	/// saved per index up to mPlayerNum.
	/// </summary>
	private MainObjectRuler[] mRuler;//0:first 1:Second

	private MainObjectRuler mCreateRulerPref;//生成したルーラーのプレハブ

	[SerializeField]
	private ChallengeStageObject[] mStagePref;
	private ChallengeStageObject[] mBetweenStagePref;
	private ChallengeStageObject[] mRandomStagePref;
	/// <summary>
	/// Five-slot window of live stages, oldest at index 0. A new game fills slots 2 to 4, and slot
	/// 2 is the stage whose end the ruler must pass before CreateNextStage shifts the window and
	/// refills slot 4. Challenge mode replaces the array with one slot per course piece.
	/// </summary>
	private ChallengeStageObject[] mStageObject = new ChallengeStageObject[5];
	/// <summary>
	/// Counts sequential endless creations, between stages included; it drives the every-third rule
	/// in CreateNextStage and is saved for continue.
	/// </summary>
	private int mBetWeenStageCnt = 0;
	/// <summary>
	/// Next index into mBetweenStagePref, wrapping back to 0 at BETWEEN_STAGE_OBJECT_MAX.
	/// </summary>
	private int mCreateBetweenStageNo = 0;
	private int mCreateRandomStageNo = 0;

	private int playModeNo;

	public GameObject mStageCamera;

	/// <summary>
	/// Once set, endless mode keeps picking random stages for the rest of the run; the flag is
	/// saved for continue.
	/// </summary>
	private bool mStageRandomFlg = false;

	private int  mPlayerNum  = 1;
	/// <summary>
	/// Index of the newest normal stage. It starts at 2 because CreateFirstStage places prefabs 0
	/// to 2, so the first CreateNextStage creates stage 3.
	/// </summary>
	private int mCreateStageNo = 2;
	/// <summary>
	/// Indexed by the play mode's int value, so its order must match GameSaveData.PlayMode;
	/// mStageDifficultName below follows the same order.
	/// </summary>
	private readonly int[] mStageGroupFixedNum = new int[]{(int)STAGE_OBJECT.STAGE_OBJECT_EASY_MAX,(int)STAGE_OBJECT.STAGE_OBJECT_NORMAL_MAX,(int)STAGE_OBJECT.STAGE_OBJECT_HARD_MAX,(int)STAGE_OBJECT.STAGE_OBJECT_ENDLESS_MAX,(int)STAGE_OBJECT.STAGE_OBJECT_CHALLENGE_MAX,(int)STAGE_OBJECT.STAGE_OBJECT_VERYHARD_MAX};//ステージの個数

	private readonly string[] mStageDifficultName = new string[]{"Easy","Normal","Hard","Endless","Challenge","VeryHard"};
	private int mEndlessStageCreatePosNo;
	private int mEndlessStageCreatePosNoRole;
	private bool[] mEndlessStageCreateFlg = new bool[5];
	private MainObjectBase[] mCreateObject;

	[SerializeField]
	private ChallengeStageManager challengeStageManager;
	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		// The saved mode is restored before anything else because every branch below and every
		// other method reads the play mode; a missing key falls back to EASY.
		if(GameSaveData.GetContinueFlg()){
			GameSaveData.SetPlayMode((GameSaveData.PlayMode)PlayerPrefs.GetInt("SAVE_MODE",(int)GameSaveData.PlayMode.EASY));
		}
		//使用するステージのプレハブをロードしておく
		playModeNo = (int)GameSaveData.GetPlayMode();
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			// Endless loads its whole pool up front: 51 StageGroup_n, 4 BetWeenStage_n and 3
			// RandomStage_n prefabs, each needing a ChallengeStageObject component.
			mStagePref = new ChallengeStageObject[(int)STAGE_OBJECT.STAGE_OBJECT_MAX];
			for(int i = 0;i < (int)STAGE_OBJECT.STAGE_OBJECT_MAX;i++){
				GameObject prefab = (GameObject) Resources.Load("StageGroup_" + i);
				mStagePref[i] = prefab.GetComponent<ChallengeStageObject>();
			}
			mBetweenStagePref = new ChallengeStageObject[(int)STAGE_OBJECT.BETWEEN_STAGE_OBJECT_MAX];
			for(int i = 0;i < (int)STAGE_OBJECT.BETWEEN_STAGE_OBJECT_MAX;i++){
				GameObject prefab = (GameObject) Resources.Load("BetWeenStage_" + i);
				mBetweenStagePref[i] = prefab.GetComponent<ChallengeStageObject>();
			}
			mRandomStagePref = new ChallengeStageObject[(int)STAGE_OBJECT.RANDOM_STAGE_OBJECT_MAX];
			for(int i = 0;i < (int)STAGE_OBJECT.RANDOM_STAGE_OBJECT_MAX;i++){
				GameObject prefab = (GameObject) Resources.Load("RandomStage_" + i);
				mRandomStagePref[i] = prefab.GetComponent<ChallengeStageObject>();
			}
		} else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){
			// Challenge stages are taken from challengeStageManager's prefab list by the indices
			// in the saved challenge data, in course order.
			mStagePref = new ChallengeStageObject[GameSaveData.GetChallengeStageData().Length];
			for(int i = 0;i < GameSaveData.GetChallengeStageData().Length;i++){
				mStagePref[i] = challengeStageManager.GetStagePrefab()[GameSaveData.GetChallengeStageData()[i]];
			}
		} else {
			// Fixed modes load a numbered set by name; for Normal that is StageGroupNormal_0 to
			// StageGroupNormal_10, 11 prefabs.
			int stagesMax = mStageGroupFixedNum[playModeNo];
			mStagePref = new ChallengeStageObject[stagesMax];
			for(int i = 0;i < stagesMax;i++){
				GameObject prefab = (GameObject) Resources.Load("StageGroup" + mStageDifficultName[playModeNo] + "_" + i);
				mStagePref[i] = prefab.GetComponent<ChallengeStageObject>();
			}
		}
	}

	/// <summary>
	/// エンドレスステージを生成する
	/// </summary>
	/// <param name="_areaNo">エリアの番号.</param>
	/// <param name="_stageNo">ステージ番号</param>
	public void CreateEndlessStage(int _areaNo,int _stageNo,bool _singleModeFlg,int _objNum = 0,int _playerNum = 2){
		// Stages must exist first, because challenge ruler placement reads slot 0's start anchor
		// and GetDistanceMax reads the challenge course.
		CreateFirstStage();


		//プレイヤーの定規を生成
		MainObjectRuler rulerPref = rulerPrefab[0];
		int useRulerNo = 0;
		// Fixed modes take rulerPrefab indexed by the play mode value, while endless and challenge
		// take endlessRulerPrefab with the player's chosen ruler.
		if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.ENDLESS && GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE){
			rulerPref = rulerPrefab[(int)GameSaveData.GetPlayMode()];
			useRulerNo = (int)GameSaveData.GetPlayMode();
			
		} else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			rulerPref = endlessRulerPrefab[RulerStatusManager.GetUseRulerNo()];
			useRulerNo = RulerStatusManager.GetUseRulerNo();
			// On continue, the ruler number saved by SaveGameObject replaces the current selection
			// so the run resumes with the same ruler.
			if(GameSaveData.GetContinueFlg()){
				rulerPref = endlessRulerPrefab[PlayerPrefs.GetInt("SAVE_RULER_NO",0)];
				useRulerNo = PlayerPrefs.GetInt("SAVE_RULER_NO",0);
			}
		}
		else if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){
			rulerPref = endlessRulerPrefab[RulerStatusManager.GetUseChallengeRulerNo()];
			useRulerNo = RulerStatusManager.GetUseChallengeRulerNo();
		}
		mRuler = new MainObjectRuler[1];
		mRuler[0] = (MainObjectRuler)Instantiate(rulerPref,Vector3.zero,Quaternion.identity);
		mRuler[0].transform.parent = transform;

		// Challenge mode starts the ruler at the start stage's challenge anchor; other modes place
		// it at this manager's local origin.
		if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE){
			mRuler[0].transform.localPosition = Vector3.zero;
		} else {
			mRuler[0].transform.position = mStageObject[0].GetChallengeStartAnchor().position;
		}
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS || GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){
			// Mass comes from the endless status table for endless and challenge rulers and from
			// the normal table otherwise, both keyed by useRulerNo.
			mRuler[0].rigidbody.mass = RulerStatusManager.GetEndlessRulerStatus(useRulerNo).mMass;
			if(useRulerNo == (int)RulerStatusManager.EndlessRulerType.SEESAW ||useRulerNo == (int)RulerStatusManager.EndlessRulerType.BOUND ||useRulerNo ==(int)RulerStatusManager.EndlessRulerType.MAGNET_ATTRACT){
				//シーソーとバウンドは向きを変更
				mRuler[0].transform.localEulerAngles = new Vector3(0,300,0);
			}
			
		} else {
			mRuler[0].rigidbody.mass = RulerStatusManager.GetRulerStatus(useRulerNo).mMass;
		}

		//プレイヤー管理クラスに情報を渡す
		//人数をセット
		SingletonCustom<PlayerManager>.Instance.SetPlayerNum(mPlayerNum);
		//プレハブをセット
		SingletonCustom<PlayerManager>.Instance.SetRuler(mRuler);

		//開始位置を保存
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			// Endless distance starts at 0, while every other mode starts from the full course
			// length given by GetDistanceMax.
			SingletonCustom<MainScreenManager>.Instance.SetNowDistance(0);
		} else {
			SingletonCustom<MainScreenManager>.Instance.SetNowDistance(GetDistanceMax());
		}
	}

	/// <summary>
	/// Calls ObjectDestroy on each entry of mCreateObject, then destroys the ruler in slot 0.
	/// </summary>
	public void AllDeleteObject(){
		Debug.Log("AllDeleteObject");
		for(int i  = 0;i < mCreateObject.Length;i++){
			mCreateObject[i].ObjectDestroy();
		}
		DestroyObject(mRuler[0].gameObject);
	}

	/// <summary>
	/// ゲームスタートの初期生成.
	/// </summary>
	void CreateFirstStage(){


		//最初のステージを生成
		if(GameSaveData.GetPlayMode() != GameSaveData.PlayMode.CHALLENGE){

			// New game: prefabs 0, 1 and 2 go into slots 2, 3 and 4. Slots 0 and 1 stay empty
			// until CreateNextStage shifts the window.
			if(!GameSaveData.GetContinueFlg()){
			//最初の通常ステージ
				GameObject createStage = (GameObject)Instantiate(mStagePref[0].gameObject);
				createStage.gameObject.transform.parent = gameObject.transform;
				mStageObject[2] = createStage.GetComponent<ChallengeStageObject>();
				mStageObject[2].SetStageNo(0);
				createStage.gameObject.transform.localPosition = new Vector3(0,-2.2f,0);	
				mStageObject[2].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
				//最初のインターバルステージ
				GameObject createStage1 = (GameObject)Instantiate(mStagePref[1].gameObject);
				createStage1.transform.parent = gameObject.transform;
				mStageObject[3] = createStage1.GetComponent<ChallengeStageObject>();
				mStageObject[3].SetStageNo(1);
				// Offset from the new stage's start anchor to its pivot, measured before the stage
				// is moved. Adding it to the previous end anchor plus STAGE_CREATE_INTERVAL puts
				// the start anchor exactly one interval past the previous end.
				CalcManager.mCalcFloat = createStage1.transform.position.z - mStageObject[3].GetStartAnchor().position.z;
				createStage1.transform.localPosition = new Vector3(0,-2.2f,mStageObject[2].GetEndAnchor().localPosition.z + CalcManager.mCalcFloat + STAGE_CREATE_INTERVAL);
				mStageObject[3].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
				//2つ目のステージ
				GameObject createStage2 = (GameObject)Instantiate(mStagePref[2].gameObject);
				createStage2.transform.parent = gameObject.transform;
				mStageObject[4] = createStage2.GetComponent<ChallengeStageObject>();
				mStageObject[4].SetStageNo(2);
				CalcManager.mCalcFloat = createStage2.transform.position.z - mStageObject[4].GetStartAnchor().position.z;
				// Example: the previous end anchor is at z 30 and the start anchor sits 4 behind
				// the pivot (offset 4). The pivot goes to 36, so the start anchor lands at 32,
				// which is 2 past the end. x and y are copied from the previous stage.
				createStage2.transform.position = new Vector3(mStageObject[3].transform.position.x,mStageObject[3].transform.position.y,mStageObject[3].GetEndAnchor().position.z + CalcManager.mCalcFloat + STAGE_CREATE_INTERVAL);
				mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);

			} else {
				//ステージのロード
				for(int i = 0;i < mStageObject.Length;i++){
					// SaveGameObject writes -1 for an empty slot, so such slots stay null here.
					if(PlayerPrefs.GetInt("SAVE_STAGE_NO" + i) != -1){
						GameObject createStage;
						// The saved type picks the prefab array; any type other than BETWEEN loads
						// from mStagePref.
						if(PlayerPrefs.GetInt("SAVE_STAGE_TYPE" + i) == (int)ChallengeStageObject.STAGE_TYPE.NORMAL){
							createStage = (GameObject)Instantiate(mStagePref[PlayerPrefs.GetInt("SAVE_STAGE_NO" + i,0)].gameObject);
						} else if(PlayerPrefs.GetInt("SAVE_STAGE_TYPE" + i) == (int)ChallengeStageObject.STAGE_TYPE.BETWEEN){
							createStage = (GameObject)Instantiate(mBetweenStagePref[PlayerPrefs.GetInt("SAVE_STAGE_NO" + i,0)].gameObject);
						} else {
							createStage = (GameObject)Instantiate(mStagePref[PlayerPrefs.GetInt("SAVE_STAGE_NO" + i,0)].gameObject);
						}
						createStage.gameObject.transform.parent = gameObject.transform;
						mStageObject[i] = createStage.GetComponent<ChallengeStageObject>();
						mStageObject[i].SetStageNo(PlayerPrefs.GetInt("SAVE_STAGE_NO" + i,0));
						// The type is then set from the clone's name, which begins with the prefab
						// name, so the tag follows the prefab actually loaded.
						if(mStageObject[i].gameObject.name.StartsWith("StageGroup")){
							mStageObject[i].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
						}else if(mStageObject[i].gameObject.name.StartsWith("BetWeenStage")){
							mStageObject[i].SetStageType(ChallengeStageObject.STAGE_TYPE.BETWEEN);
						}else{
							mStageObject[i].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
						}
						createStage.gameObject.transform.localPosition = PlayerPrefsCustom.GetVector3("SAVE_STAGE_POS" + i);

						//オブジェクトを再配置
						for(int j = 0;j < mStageObject[i].stageObject.Length;j++){
							mStageObject[i].stageObject[j].transform.localPosition = PlayerPrefsCustom.GetVector3("SAVE_OBJECT_POSITION" + i +  "_" + j);
							mStageObject[i].stageObject[j].transform.localEulerAngles = PlayerPrefsCustom.GetVector3("SAVE_OBJECT_ROTATION" + i +  "_" + j);
							mStageObject[i].stageObject[j].rigidbody.velocity = PlayerPrefsCustom.GetVector3("SAVE_OBJECT_VELOCITY" + i +  "_" + j);
							mStageObject[i].stageObject[j].rigidbody.angularVelocity = PlayerPrefsCustom.GetVector3("SAVE_OBJECT_ANGULARVELOCITY" + i +  "_" + j);
						}


					}
				}
				//床

				for(int i = 0;i < 2;i++){
					// A zero vector is taken to mean no saved floor, and that floor is left where
					// it is.
					if(PlayerPrefsCustom.GetVector3("SAVE_FLOOR_POS" + i) != Vector3.zero){
						SingletonCustom<FloorManager>.Instance.SetFloorPos(i,PlayerPrefsCustom.GetVector3("SAVE_FLOOR_POS" + i));
					} else {
						Debug.Log("zeroだよ");
					}
				}
				// Restoring the creation counters lets CreateNextStage continue the same stage
				// sequence after the loaded stages.
				mCreateStageNo = PlayerPrefs.GetInt("SAVE_CREATE_STAGE_NO",0);
				mCreateBetweenStageNo = PlayerPrefs.GetInt("SAVE_CREATE_BETWEEN_STAGE_NO",0);
				mBetWeenStageCnt = PlayerPrefs.GetInt("SAVE_CREATE_BETWEEN_STAGE_CNT",0);
				mStageRandomFlg = System.Convert.ToBoolean(PlayerPrefs.GetInt("SAVE_STAGE_RANDOM_FLG",0));
			}
		} else {

			//チャレンジモードはステージデータを入れ替えるため、プレハブをいれかえる
			mStageObject = new ChallengeStageObject[GameSaveData.GetChallengeStageData().Length + 2];

			for(int i = 0;i < mStageObject.Length;i++){

				GameObject createStage;
				if(i == 0){
					createStage = (GameObject)Instantiate(challengeStageManager.GetStartStagePrefab().gameObject);
				} else if(i == mStageObject.Length - 1){
					createStage = (GameObject)Instantiate(challengeStageManager.GetGoalStagePrefab().gameObject);
				} else {
					createStage = (GameObject)Instantiate(mStagePref[i-1].gameObject);
				}
				createStage.transform.parent = gameObject.transform;
				mStageObject[i] = createStage.GetComponent<ChallengeStageObject>();
				if(i == 0){
					createStage.gameObject.transform.localPosition = new Vector3(0,-2.2f,0);
				}else{
					// Same anchor chaining as the new-game path, applied to every piece after the
					// start.
					float startOffset = createStage.transform.position.z - mStageObject[i].GetStartAnchor().position.z;
					createStage.transform.position = new Vector3(mStageObject[i-1].transform.position.x,mStageObject[i-1].transform.position.y,mStageObject[i-1].GetEndAnchor().position.z + startOffset + STAGE_CREATE_INTERVAL);
					
				}
				
			}
		}
	}

	/// <summary>
	/// 次のステージを生成.
	/// </summary>
	public void CreateNextStage(Vector3 _rulerPos){
		// Does nothing in challenge mode, whose course is already complete, and otherwise waits
		// until the ruler's z passes the end anchor of slot 2.
		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.CHALLENGE){return;}
		if(mStageObject[2] != null){
			if(_rulerPos.z > (mStageObject[2].GetEndAnchor().position.z)){
				if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
					// Endless: the oldest stage is destroyed and the slots shift down one. Slot 4
					// keeps its old reference until the new stage overwrites it below.
					if(mStageObject[0] != null){
						Destroy(mStageObject[0].gameObject);
					}
					//古いセットは削除
					for(int i = 0;i < mStageObject.Length - 1;i++){
						if(mStageObject[i+1] != null){
							mStageObject[i] = mStageObject[i+1];
						}
					}
					GameObject createStage;
					// Stages are created in order until mCreateStageNo reaches 50, the last pool
					// index, and after that they are picked at random for the rest of the run.
					if(mCreateStageNo < (int)STAGE_OBJECT.STAGE_OBJECT_MAX - 1 && !mStageRandomFlg){
						// With counts 0, 1 and 2 this makes normal stages 3 to 5. Count 3 makes a
						// between stage, counts 4 and 5 make normal stages, and count 6 makes a
						// between stage again. Between stages do not advance mCreateStageNo.
						if(mBetWeenStageCnt % 3 == 0 && mBetWeenStageCnt != 0){
							createStage = (GameObject)Instantiate(mBetweenStagePref[mCreateBetweenStageNo].gameObject);
							mCreateBetweenStageNo++;
							if(mCreateBetweenStageNo >= (int)STAGE_OBJECT.BETWEEN_STAGE_OBJECT_MAX){
								mCreateBetweenStageNo = 0;
							}
						} else {
							mCreateStageNo++;
							createStage = (GameObject)Instantiate(mStagePref[mCreateStageNo].gameObject);
						}
						mBetWeenStageCnt++;
					} else {
						// Random.Range with ints excludes the upper bound, so this picks 1 to 50
						// and stage 0 never comes back.
						mCreateStageNo = Random.Range(1,(int)STAGE_OBJECT.STAGE_OBJECT_MAX);
						createStage = (GameObject)Instantiate(mStagePref[mCreateStageNo].gameObject);
						mStageRandomFlg = true;
					}
					createStage.transform.parent = gameObject.transform;
					mStageObject[4] = createStage.GetComponent<ChallengeStageObject>();
					//すぐ前のステージに並べて表示
					CalcManager.mCalcFloat = createStage.transform.position.z - mStageObject[4].GetStartAnchor().position.z;
					createStage.transform.position = new Vector3(mStageObject[3].transform.position.x,mStageObject[3].transform.position.y,mStageObject[3].GetEndAnchor().position.z + CalcManager.mCalcFloat + STAGE_CREATE_INTERVAL);
					if(mStageObject[4].gameObject.name.StartsWith("StageGroup")){
						mStageObject[4].SetStageNo(mCreateStageNo);
						mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
					}else if(mStageObject[4].gameObject.name.StartsWith("BetWeenStage")){
						// mCreateBetweenStageNo was already advanced past the prefab just used, so
						// the used index is one less; a value of 0 wraps to 3, the last between
						// index.
						CalcManager.mCalcInt = mCreateBetweenStageNo - 1;
						if(CalcManager.mCalcInt < 0){
							CalcManager.mCalcInt = 3;
						}
						mStageObject[4].SetStageNo(CalcManager.mCalcInt);
						mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.BETWEEN);
					}else{
						mStageObject[4].SetStageNo(mCreateStageNo);
						mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
					}
					// Frees prefab assets that are no longer referenced after the oldest stage was
					// destroyed.
					Resources.UnloadUnusedAssets();
					Debug.Log("メモリ開放");
				} else {
					// Fixed modes stop at their last prefab. Easy has 5 stages, so later calls
					// create stages 3 and 4, then nothing more, and the window stops shifting.
					if(mCreateStageNo < mStageGroupFixedNum[playModeNo]-1){
						mCreateStageNo++;
						if(mStageObject[0] != null){
							Destroy(mStageObject[0].gameObject);
						}
						//古いセットは削除
						for(int i = 0;i < mStageObject.Length - 1;i++){
							if(mStageObject[i+1] != null){
								mStageObject[i] = mStageObject[i+1];
							}
						}
						GameObject createStage2 = (GameObject)Instantiate(mStagePref[mCreateStageNo].gameObject);
						createStage2.transform.parent = gameObject.transform;
						mStageObject[4] = createStage2.GetComponent<ChallengeStageObject>();
						//すぐ前のステージに並べて表示
						CalcManager.mCalcFloat = createStage2.transform.position.z - mStageObject[4].GetStartAnchor().position.z;
						createStage2.transform.position = new Vector3(mStageObject[3].transform.position.x,mStageObject[3].transform.position.y,mStageObject[3].GetEndAnchor().position.z + CalcManager.mCalcFloat + STAGE_CREATE_INTERVAL);
						if(mStageObject[4].gameObject.name.StartsWith("StageGroup")){
							mStageObject[4].SetStageNo(mCreateStageNo);
							mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
						}else if(mStageObject[4].gameObject.name.StartsWith("BetWeenStage")){
							CalcManager.mCalcInt = mCreateBetweenStageNo - 1;
							if(CalcManager.mCalcInt < 0){
								CalcManager.mCalcInt = 3;
							}
							mStageObject[4].SetStageNo(CalcManager.mCalcInt);
							mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.BETWEEN);
						}else{
							mStageObject[4].SetStageNo(mCreateStageNo);
							mStageObject[4].SetStageType(ChallengeStageObject.STAGE_TYPE.NORMAL);
						}
						Resources.UnloadUnusedAssets();
						Debug.Log("メモリ開放");
					}
				}
			}
		}
	}

	public int GetDistanceMax(){
		switch(GameSaveData.GetPlayMode()){
			case GameSaveData.PlayMode.EASY:
				return (int)STAGE_OBJECT.DISTANCE_EASY_MAX;
			case GameSaveData.PlayMode.NORMAL:
				return (int)STAGE_OBJECT.DISTANCE_NORMAL_MAX;
			case GameSaveData.PlayMode.HARD:
				return (int)STAGE_OBJECT.DISTANCE_HARD_MAX;
			case GameSaveData.PlayMode.VERY_HARD:
				return (int)STAGE_OBJECT.DISTANCE_VERYHARD_MAX;
			case GameSaveData.PlayMode.CHALLENGE:
				// Challenge length is the goal anchor z minus the start anchor z, truncated and
				// multiplied by 10. For example, goal 123.7 and start 0.5 give 123.2, then 123,
				// then 1230. This needs the course built by CreateFirstStage.
				float goalPosZ = mStageObject[GameSaveData.GetChallengeStageData().Length + 1].GetChallengeGoalAnchor().position.z;
				int distance = (int)(goalPosZ - mStageObject[0].GetChallengeStartAnchor().position.z);
				return distance * 10;
		}
		// Endless, and any mode not listed above, returns 0.
		return 0;
	}

	/// <summary>
	/// Writes what CreateFirstStage and CreateEndlessStage read back on continue: ruler, stage
	/// slots, floors, creation counters, per-object motion and play mode. PlayerPrefs.Save then
	/// writes it all to disk.
	/// </summary>
	public void SaveGameObject(){

		//定規の保存 Update
		for(int j = 0;j < mPlayerNum;j++){

			PlayerPrefsCustom.SetVector3("SAVE_RULER_POSITION" + j,mRuler[j].transform.localPosition);
			PlayerPrefsCustom.SetVector3("SAVE_RULER_ROTATION" + j,mRuler[j].transform.localEulerAngles);
			PlayerPrefsCustom.SetVector3("SAVE_RULER_VELOCITY" + j,mRuler[j].rigidbody.velocity);
			PlayerPrefsCustom.SetVector3("SAVE_RULER_ANGULARVELOCITY" + j,mRuler[j].rigidbody.angularVelocity);
			// Stores the name of the method behind the ruler's current state delegate.
			PlayerPrefs.SetString("SAVE_RULER_STATE" + j ,mRuler[j].GetStateMethod().Method.Name);
		}
		// CreateEndlessStage uses this number in place of the current selection when continuing in
		// endless mode.
		PlayerPrefs.SetInt("SAVE_RULER_NO",RulerStatusManager.GetUseRulerNo());

		//ステージの保存
		for(int i = 0;i < mStageObject.Length;i++){
			if(mStageObject[i] != null){
				PlayerPrefs.SetInt("SAVE_STAGE_NO" + i,mStageObject[i].GetStageNo());
				PlayerPrefsCustom.SetVector3("SAVE_STAGE_POS" + i,mStageObject[i].transform.localPosition);
				PlayerPrefs.SetInt("SAVE_STAGE_TYPE" + i,(int)mStageObject[i].GetStageType());
			} else {
				// -1 marks an empty slot so loading skips it.
				PlayerPrefs.SetInt("SAVE_STAGE_NO" + i,-1);
			}

		}
		//床の保存 Update
		for(int i = 0;i < 2;i++){
			PlayerPrefsCustom.SetVector3("SAVE_FLOOR_POS" + i,SingletonCustom<FloorManager>.Instance.GetFloorPos(i));
		}
		PlayerPrefs.SetInt("SAVE_CREATE_STAGE_NO",mCreateStageNo);
		PlayerPrefs.SetInt("SAVE_CREATE_BETWEEN_STAGE_NO",mCreateBetweenStageNo);
		PlayerPrefs.SetInt("SAVE_CREATE_BETWEEN_STAGE_CNT",mBetWeenStageCnt);
		PlayerPrefs.SetInt("SAVE_STAGE_RANDOM_FLG",System.Convert.ToInt32(mStageRandomFlg));

		//オブジェクトの保存 Update
		for(int i = 0;i < mStageObject.Length;i++){
			if(mStageObject[i] != null){
				for(int j = 0;j < mStageObject[i].stageObject.Length;j++){
					PlayerPrefsCustom.SetVector3("SAVE_OBJECT_POSITION" + i +  "_" + j,mStageObject[i].stageObject[j].transform.localPosition);
					PlayerPrefsCustom.SetVector3("SAVE_OBJECT_ROTATION" + i +  "_" + j,mStageObject[i].stageObject[j].transform.localEulerAngles);
					PlayerPrefsCustom.SetVector3("SAVE_OBJECT_VELOCITY" + i +   "_" + j,mStageObject[i].stageObject[j].rigidbody.velocity);
					PlayerPrefsCustom.SetVector3("SAVE_OBJECT_ANGULARVELOCITY" + i +  "_" + j,mStageObject[i].stageObject[j].rigidbody.angularVelocity);
				}
			}


		}
		PlayerPrefs.SetInt("SAVE_MODE",(int)GameSaveData.GetPlayMode());
		PlayerPrefs.Save();
	}

}
