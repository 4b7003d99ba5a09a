/*
 * Supplies ruler performance values and stores which rulers are chosen. Two status tables, one per
 * play mode and one per endless ruler number, are built on the first lookup, and every entry is
 * built from the same constants. The chosen course ruler, challenge ruler and eraser colour are
 * kept in PlayerPrefs, and each set call saves at once.
 */
using UnityEngine;

//==============================
// 定規の性能と使用中の定規の管理
//==============================
public static class RulerStatusManager
{
	// 向きを変えて出す特殊定規（エンドレス定規の番号）
	public enum EndlessRulerType {
		SEESAW			= 20,
		BOUND			= 21,
		MAGNET_ATTRACT	= 22,
	}

	private const int RULER_NUM			= (int)GameSaveData.PlayMode.MAX;	// コース用（PlayMode順）
	private const int ENDLESS_RULER_NUM	= 23;								// エンドレス・チャレンジ用（定規番号順）

	private const float RULER_SPEED	= 300.0f;	// フリックの最大の長さ
	private const float RULER_MASS	= 1.0f;		// 重さ
	private const float RULER_ROT	= 5.0f;		// 最大の回転力

	private const string PREF_USE_CHALLENGE_RULER_NO	= "SAVE_CHALLENGE_RULER_NO";
	private const string PREF_USE_ERASER_COLOR			= "SAVE_ERASER_COLOR";

	private static RulerStatus[] mRulerStatus;
	private static RulerStatus[] mEndlessRulerStatus;

	//---------------------------------
	// 性能
	//---------------------------------
	public static RulerStatus GetRulerStatus( int _no ) {
		if( mRulerStatus == null ){
			mRulerStatus = CreateTable( RULER_NUM );
		}
		// An out-of-range number clamps to the nearest end, so PlayMode.MAX returns the last entry
		// and any negative number returns entry 0.
		return mRulerStatus[Mathf.Clamp( _no, 0, RULER_NUM - 1 )];	// メインを抜ける時は NONE(-1) で呼ばれる
	}

	public static RulerStatus GetEndlessRulerStatus( int _no ) {
		if( mEndlessRulerStatus == null ){
			mEndlessRulerStatus = CreateTable( ENDLESS_RULER_NUM );
		}
		// There is no clamp here: _no must be 0 to 22, which covers the EndlessRulerType values 20
		// to 22, or the lookup throws.
		return mEndlessRulerStatus[_no];
	}

	private static RulerStatus[] CreateTable( int _num ) {
		RulerStatus[] table = new RulerStatus[_num];
		for( int i = 0; i < _num; i++ ){
			// Each slot gets its own RulerStatus built from the same speed, mass and rotation
			// constants.
			table[i] = new RulerStatus( RULER_SPEED, RULER_MASS, RULER_ROT, 0, 0, 0.0f, false );
		}
		return table;
	}

	//---------------------------------
	// 使用中の定規
	//---------------------------------
	public static int GetUseRulerNo() {
		// Returns 0 when nothing has been saved yet, as GetUseChallengeRulerNo does.
		return PlayerPrefs.GetInt( Define.SAVE_RULER_NO, 0 );
	}

	public static void SetUseRulerNo( int _no ) {
		PlayerPrefs.SetInt( Define.SAVE_RULER_NO, _no );
		PlayerPrefs.Save();
	}

	public static int GetUseChallengeRulerNo() {
		return PlayerPrefs.GetInt( PREF_USE_CHALLENGE_RULER_NO, 0 );
	}

	public static void SetUseChallengeRulerNo( int _no ) {
		PlayerPrefs.SetInt( PREF_USE_CHALLENGE_RULER_NO, _no );
		PlayerPrefs.Save();
	}

	public static void SetUseEraserColor( int _color ) {
		PlayerPrefs.SetInt( PREF_USE_ERASER_COLOR, _color );
		PlayerPrefs.Save();
	}
}
