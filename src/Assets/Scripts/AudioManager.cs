/*
 * Plays BGM and SE through AudioSource arrays indexed by BGM_INDEX and SE_INDEX, so each array
 * must follow its enum's order. Awake reads two on/off switches from PlayerPrefs, both defaulting
 * to on, and each toggle writes and saves its new value at once. While a switch is off, the
 * matching play call returns without sound.
 */
using UnityEngine;

//==============================
// BGM・SE管理クラス
//==============================
public class AudioManager : SingletonCustom<AudioManager>
{
	public enum BGM_INDEX {
		TITLE,
		MAIN_00,
		MAX_NUM,
	}

	public enum SE_INDEX {
		BUTTON_OK01,
		BUTTON_OK02,
		ERASER_APPER,
		ERASER_DEATH,
		ERASER_FLIP,
		ERASER_ROT,
		MESSAGE,
		NEW_RECORD,
		OBJ_HIT02,
		OBJ_HIT03,
		OBJ_HIT05,
		OBJ_HIT06,
		OBJ_HIT07,
		OBJ_HIT08,
		RULER_RETURN,
		RULER_SKILL,
		SCHOOL_CHIME,
		MAX_NUM,
	}

	private const string PREF_BGM_FLG	= "PREF_BGM_FLG";
	private const string PREF_SE_FLG	= "PREF_SE_FLG";

	public AudioSource[]	mBgmSource;		// BGM_INDEX順のBGM（クリップ付き）
	public AudioSource[]	mSeSource;		// SE_INDEX順のSE（クリップ付き）

	private bool			mBgmFlg;		// BGMを鳴らすか
	private bool			mSeFlg;			// SEを鳴らすか

	void Awake() {
		// Values are stored as 1 or 0; any stored value other than 1 reads as off.
		mBgmFlg = PlayerPrefs.GetInt( PREF_BGM_FLG, 1 ) == 1;
		mSeFlg = PlayerPrefs.GetInt( PREF_SE_FLG, 1 ) == 1;
	}

	private void Play( AudioSource _source, bool _loop, float _delay, float _vol, float _pitch ) {
		_source.loop = _loop;
		_source.volume = _vol;
		_source.pitch = _pitch;
		// A positive delay uses PlayDelayed; a delay of zero or less plays at once.
		if( _delay > 0.0f ){
			_source.PlayDelayed( _delay );
		}else{
			_source.Play();
		}
	}

	//---------------------------------
	// BGM
	//---------------------------------
	public void BgmPlay( BGM_INDEX _index, bool _loop = true, float _delay = 0.0f, float _vol = 1.0f, float _pitch = 1.0f ) {
		if( !mBgmFlg ){
			return;
		}
		// The index is not checked, so mBgmSource must have an entry for every index passed in, or
		// an IndexOutOfRangeException is thrown.
		Play( mBgmSource[(int)_index], _loop, _delay, _vol, _pitch );
	}

	// MAX_NUMで全て止める
	public void BgmStop( BGM_INDEX _index = BGM_INDEX.MAX_NUM ) {
		for( int i = 0; i < mBgmSource.Length; i++ ){
			// An index past the end of the array matches no source and stops nothing.
			if( _index == BGM_INDEX.MAX_NUM || i == (int)_index ){
				mBgmSource[i].Stop();
			}
		}
	}

	public void ReverseBgmFlg() {
		mBgmFlg = !mBgmFlg;
		PlayerPrefs.SetInt( PREF_BGM_FLG, mBgmFlg ? 1 : 0 );
		PlayerPrefs.Save();
		// Turning BGM off also stops what is playing, whereas turning SE off leaves sounds already
		// playing alone.
		if( !mBgmFlg ){
			BgmStop();
		}
	}

	//---------------------------------
	// SE
	//---------------------------------
	public void SePlay( SE_INDEX _index, bool _loop = false, float _delay = 0.0f, float _vol = 1.0f, float _pitch = 1.0f ) {
		if( !mSeFlg ){
			return;
		}
		Play( mSeSource[(int)_index], _loop, _delay, _vol, _pitch );
	}

	public void SeStop( SE_INDEX _index ) {
		mSeSource[(int)_index].Stop();
	}

	public bool GetSeFlg() {
		return mSeFlg;
	}

	public void ReverseSeFlg() {
		mSeFlg = !mSeFlg;
		PlayerPrefs.SetInt( PREF_SE_FLG, mSeFlg ? 1 : 0 );
		PlayerPrefs.Save();
	}
}
