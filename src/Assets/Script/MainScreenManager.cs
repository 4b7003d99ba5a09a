/*
 * Singleton that drives parts of the main screen: it fades out word sprites whose flag is set,
 * writes the distance readout, and plays skill cut-in particle effects. The three word arrays are
 * created in Start with one slot per wordObj entry and stay index-aligned with it, so wordObj must
 * not change length after Start.
 */
using UnityEngine;

//==============================
// メイン画面管理クラス
//==============================
public class MainScreenManager : SingletonCustom<MainScreenManager>
{


	//定数
	private const float INTERVAL_TIME = 1f;
	private const float FIRST_INTERVAL_TIME = 1.5f;
	/// <summary>
	/// Alpha lost per second once a word's interval has run out; a word at full alpha fades out in
	/// 0.2 seconds.
	/// </summary>
	private const float ALPHA_SPEED = 5f;

	[SerializeField]
	private GameObject[] wordObj;   //  文字のゲームオブジェクト（ダンゴムシを表示に使う）

	[SerializeField]
	private ParticleSystem[] skillCutInEffect = new ParticleSystem[1];
	//----------
	//	変数宣言


	[SerializeField]
	TextMesh distanceText;	// 固定で「距離」と表示されているテキスト

	[SerializeField]
	TextMesh nowDistanceNum;	// 現在の距離を表すテキスト

	bool[] mWordFlg;		//文字が光るフラグ
	float[] mWordIntervalTime;	//文字が次光るまでの時間
	float[] mWordAlpha;	//文字のアルファ値

	//-----
	//	初期化
	//-----
	void Start() 
	{
		
		mWordFlg = new bool[wordObj.Length];
		mWordIntervalTime = new float[wordObj.Length];
		mWordAlpha = new float[wordObj.Length];
	}

	//-----
	//	毎フレーム処理 
	//-----
	void Update()
	{
		//----------
		//	文字が光らせる処理
		//----------
		for ( int i=0; i < wordObj.Length; i++ )
		{
			// A flagged word waits out its interval, then fades. Once alpha goes below zero its
			// flag is cleared and the object hidden, so it stops being processed.
			if ( mWordFlg[i] )
			{
				mWordIntervalTime[i] -= Time.deltaTime;
				if ( mWordIntervalTime[i] < 0 )
				{
					mWordAlpha[i] -= Time.deltaTime * ALPHA_SPEED;
					if ( mWordAlpha[i] < 0 )
					{
						mWordFlg[i] = false;
						wordObj[i].SetActive(false);
					}
				}
				// The fading colour is applied to the word's own tk2dSprite and to each direct
				// child, so each of them needs that component.
				tk2dSprite sprite = wordObj[i].GetComponent<tk2dSprite>();
				sprite.color = new Color( 1, 1, 1, mWordAlpha[i] );

				foreach (Transform child in wordObj[i].transform)
				{
					sprite = child.GetComponent<tk2dSprite>();
					sprite.color = new Color( 1, 1, 1, mWordAlpha[i] );
				}
			}
		}
	}

	//-------
	//	UIの表示メソッド
	//-------
	public void ShowTurnIcon( int _nowTurn ){
	}

	public void HideTurnIcon( int _totalPlayerNum ){
	}

	public void SetNowAreaNum( int _areaNum ){
	}

	public void SetNowDistance( int _value ){
		// The absolute value is shown, so -120 displays as 120. Endless mode labels it as
		// distance, other modes as remaining distance.
		nowDistanceNum.text = Mathf.Abs(_value).ToString();

		if(GameSaveData.GetPlayMode() == GameSaveData.PlayMode.ENDLESS){
			distanceText.text = "距離";
		}
		else{
			distanceText.text = "残り距離";
		}
	}	//現在の残り距離を表示する

	public void ShowTurnCutIn( int _playerNo ){
	}

	public void ShowRestTurnCutIn( int playerNo , int restnum)
	{
	}

	private void Itween_Exit()
	{
	}

	private void Cutin_End()
	{
	}

	//-----
	//	スキル発動時の表示
	//-----
	public void SkillCutIn(int cutInNo){
		//カットインを再生(再生中だったら止める)
		if(skillCutInEffect[cutInNo].isPlaying){
			skillCutInEffect[cutInNo].Stop();
		}
		skillCutInEffect[cutInNo].Play();
	}

	public void ShowNoStock( int _playerNo ){
	}

	public void ShowPlayerIcon( int _playerNum ){
	}

	public void ShowMaxStockIcon( bool _flg ){
	}

}
