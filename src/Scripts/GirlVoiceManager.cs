/*
 * Plays character voice clips, held as AudioSources per play mode. voiceList is indexed by the
 * PlayMode value, and each entry's voiceSource array by VOICE_INDEX. Play, Stop, IsPlaying and
 * ChangePitch check both indices and log "Over Index" on failure. Play is skipped while voice is
 * turned off, a flag persisted in PlayerPrefs. Awake also fills a 100-slot schedule, tagPlayLists,
 * whose wait times Update counts down to play or stop a slot's voice.
 */
using UnityEngine;

public class GirlVoiceManager :  SingletonCustom<GirlVoiceManager>  {
	
	/*---------------- 列挙体 ここから ----------------*/
	public enum VOICE_INDEX
	{
		START = 0,		// スタート音
		
		CLEAR_0,		// クリア音0
		CLEAR_1,		// クリア音1
		CLEAR_2,		// クリア音2
		
		GAMEOVER_0,		// ゲームオーバー音0
		GAMEOVER_1,		// ゲームオーバー音1
		GAMEOVER_2,		// ゲームオーバー音2

		MODE_SELECT,		// モードセレクト音
		TITLE_CALL,		// タイトルコール音
		
		NEW_RECORD,		// 新記録音
		
		/// <summary>
		/// This count sentinel also marks an empty schedule slot and is the upper bound in every
		/// index check.
		/// </summary>
		MAX_NUM			//	最大数
	}
	/*---------------- 列挙体 ここまで ----------------*/
	
	/*---------------- 構造体 ここから ----------------*/	
	[System.Serializable]
	public struct VoiceList
	{
		//	再生リスト
		public AudioSource[]		voiceSource;
	}
	
	//	演出再生独自処理リスト
	private struct tagPlayList
	{
		public GameSaveData.PlayMode		girlMode;		//	モード
		public VOICE_INDEX	voiceIndex;	//	何の音を再生するか
		public bool			active;		//	動作中かどうか
		public float		waitTime;	//	待ち時間
		public bool			loopFlg;	//	ループ
		public float		setTime;	//	開始時間設定
		public float		volume;		//	ボリューム
		
		/// <summary>
		/// The int argument is never read. Slots start with voiceIndex MAX_NUM and volume 0, and
		/// Update skips slots holding MAX_NUM.
		/// </summary>
		public tagPlayList( int type )
		{
			girlMode = GameSaveData.PlayMode.EASY;	//	適当
			voiceIndex = VOICE_INDEX.MAX_NUM;
			active = true;		//	特殊処理を初期では行うかどうか
			waitTime = 0.0f;	//	演出を開始する時間
			loopFlg	 = false;
			setTime	 = 0.0f;	//	開始時間設定
			volume   = 0.0f;	//	ボリューム
		}
		
		/// <summary>
		/// Fills a slot in place. tagPlayList is a struct, so this must be called on the array
		/// element itself, not on a copy. Volume defaults to 1 here, while the constructor leaves
		/// it at 0.
		/// </summary>
		public void tagVoicePlayList(
			GameSaveData.PlayMode _girlMode,
			VOICE_INDEX	_index,					//	どの音を再生するか
			bool	_active = true,				//	動作中かどうか
			float	_waitTime = 0.0f,			//	演出を開始する時間
			bool	_loop =false,				// ループ
			float	_setTime = 0.0f,			//	開始時間設定
			float	_volume  = 1.0f
		)
		{
			girlMode = _girlMode;
			voiceIndex = _index;
			active = _active;		//	特殊処理を初期では行うかどうか
			waitTime = _waitTime;	//	演出を開始する時間
			loopFlg	 = _loop;
			setTime	 = _setTime;	//	開始時間設定
			volume   = _volume;		//	ボリューム
		}
	}
	/*---------------- 構造体 ここまで ----------------*/
		
	//	ボイス設定の保存キー
	private const string PREF_VOICE_FLG = "PREF_VOICE_FLG";
	
	//	再生リストの最大数
	private int AUDIO_LIST_NUM = 100;

	//	モードごとボイスリスト
	[SerializeField]
	private VoiceList[] voiceList;
	
	//	再生リスト
	private tagPlayList[]	tagPlayLists;
		
	//	音が鳴ったり鳴らなかったりするエラーを防ぐためのフラグ
	private int voiceEnabledFlg;
	
	/// <summary>
	/// Reads the on/off flag before anything can play; a missing key yields 1, so voices start
	/// enabled.
	/// </summary>
	public void Awake()
	{
		//	セーブデータ読込
		voiceEnabledFlg = PlayerPrefs.GetInt( PREF_VOICE_FLG, 1 );	//	ONがデフォルト
		
		//	ボイス演出初期化
		tagPlayLists = new tagPlayList[AUDIO_LIST_NUM];
		
		// Each slot starts as empty (voiceIndex MAX_NUM), so none fires until it is filled.
		for ( int i=0; i<AUDIO_LIST_NUM; ++i )
		{
			tagPlayLists[i] = new tagPlayList( 0 );
		}
	}
	
	/// <summary>
	/// Each frame, every slot's waitTime drops by the frame time, and a slot holding a voice acts
	/// once its waitTime reaches zero.
	/// </summary>
	public void Update()
	{
		//	鳴らす処理
		for ( int i=0; i<AUDIO_LIST_NUM; ++i )
		{
			//	ウエイトタイムをデクリメント
			tagPlayLists[i].waitTime -= Time.deltaTime;
			
			//	だめならループ処理するわよ
			//	鳴らす音の無い枠は何もしない
			if ( tagPlayLists[i].waitTime <= 0.0f && tagPlayLists[i].voiceIndex != VOICE_INDEX.MAX_NUM )
			{
				// An active slot replays its voice with the slot's loop, start time and volume; an
				// inactive slot stops that voice instead.
				if ( tagPlayLists[i].active )
				{
					Play(
						tagPlayLists[i].girlMode,
						tagPlayLists[i].voiceIndex,
						tagPlayLists[i].loopFlg,
						tagPlayLists[i].setTime,
						tagPlayLists[i].volume
					);
				}
				else
				{
					Stop( tagPlayLists[i].girlMode, tagPlayLists[i].voiceIndex );	//	一定時間に終了させる
				}
				
				tagPlayLists[i].waitTime = 0;
			}
		}
	}
	
	//	再生
	public void Play( 			// 音再生
		GameSaveData.PlayMode _girlMode,
		VOICE_INDEX	_voiceIndex,		//	なに音
		bool		_loop = false,		// ループするかどうか
		float		_setTime = 0.0f,	//	再生開始時間（を設定）
		float		_volume  = 1.0f,	//	ボリューム
		float		_pitch   = 1.0f		//	再生音
	)
	{
		//	音設定がOFFだったらスキップ
		if ( voiceEnabledFlg == 0 )
		{
			return;
		}
		
		// voiceSource is indexed directly by VOICE_INDEX, so each mode's array needs one
		// AudioSource per enum value, in enum order, from START at 0 through NEW_RECORD at 9.
		if (( (int)_voiceIndex < (int)VOICE_INDEX.MAX_NUM )&&( (int)_girlMode < voiceList.Length )&&( (int)_girlMode >= 0 ))
		{
			//	つよさ
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].volume = _volume;
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].pitch  = _pitch;
			
			//	ループするかどうか
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].loop   = _loop;
			
			//	再生（開始時間は再生してから）
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].Play();
			// Setting time after Play makes playback begin part-way in; e.g. _setTime 1.5 skips
			// the first 1.5 s of the clip.
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].time   = _setTime;
		}
		else
		{
			Debug.Log( "Over Index" );
		}
	}
	
	//	ひとつ停止
	public void Stop( 
		GameSaveData.PlayMode _girlMode,
		VOICE_INDEX	_voiceIndex
	)
	{
		if (( (int)_voiceIndex < (int)VOICE_INDEX.MAX_NUM )&&( (int)_girlMode < voiceList.Length )&&( (int)_girlMode >= 0 ))
		{
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].audio.Stop();
		}
		else
		{
			Debug.Log( "Over Index" );
		}
	}
	
	//	再生中かどうかを調べる
	public bool IsPlaying(
		GameSaveData.PlayMode _girlMode,
		VOICE_INDEX	_voiceIndex
	)
	{
		if (( (int)_voiceIndex < (int)VOICE_INDEX.MAX_NUM )&&( (int)_girlMode < voiceList.Length )&&( (int)_girlMode >= 0 ))
		{
			return voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].isPlaying;
		}
		else
		{
			Debug.Log( "Over Index" );
		}
		
		//	とりあえずFalce返し
		return false;
	}
	
	//	ボイスの有効・無効を設定
	public void SetEnabled(
		bool _flg					//  trueだったら
	)
	{
		// Stores 1 or 0 and saves at once, so the choice survives restarts.
		voiceEnabledFlg = (_flg == true) ? 1 : 0;
		PlayerPrefs.SetInt( PREF_VOICE_FLG, voiceEnabledFlg );	//	セーブデータを更新しておく
		PlayerPrefs.Save();	//	ローカルに保存
	}
	
	
	//	ボイスが有効かどうかを取得
	public bool GetEnabled()
	{
		// Only the value 1 counts as enabled.
		return ( voiceEnabledFlg == 1 ) ? true : false;
	}

	//	ボイスの有効・無効を反転
	public void ReverseEnabled()
	{
		// A value of 0 becomes 1 and any other value becomes 0; it is saved at once, as in
		// SetEnabled.
		voiceEnabledFlg = (voiceEnabledFlg == 0) ? 1 : 0;
		PlayerPrefs.SetInt( PREF_VOICE_FLG, voiceEnabledFlg );	//	セーブデータを更新しておく
		PlayerPrefs.Save();	//	ローカルに保存
	}

	/// <summary>
	/// Can change pitch while a clip plays; the next Play call overwrites pitch with its own _pitch
	/// argument, which defaults to 1.
	/// </summary>
	public void ChangePitch( GameSaveData.PlayMode _girlMode, VOICE_INDEX _voiceIndex, float _pitch )
	{
		if (( (int)_voiceIndex < (int)VOICE_INDEX.MAX_NUM )&&( (int)_girlMode < voiceList.Length )&&( (int)_girlMode >= 0 ))
		{
			voiceList[(int)_girlMode].voiceSource[(int)(_voiceIndex)].pitch = _pitch;
		}
		else
		{
			Debug.Log( "Over Index" );
		}
	}
}
