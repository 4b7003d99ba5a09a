/*
 * Builds two scene prefabs from empty objects. The mode select scene gets a phone message manager
 * that uses the shared girl and own message bubble prefabs plus four position anchors. The ruler
 * select scene gets a horizontally paged list with one frame button per ruler. Both read prefabs
 * kept in Scenes fields, so Register must build those before calling these builders.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	static partial class Scenes
	{
		//=====================================================================
		// モード選択（女の子とのメッセージ）
		//=====================================================================
		static void ModeSelect()
		{
			GameObject root = Wire.Prefab( "Scene_ModeSelect" );
			Scene_ModeSelect mode = Wire.Fill( root.AddComponent<Scene_ModeSelect>() );

			PhoneMessageManager phone = Wire.Child<PhoneMessageManager>( root, "PhoneMessageManager" );
			Wire.Set( phone, "girlMessageObj", sGirlMessage );
			Wire.Set( phone, "myMessageObj", sMyMessage );
			// Girl bubbles use x 220 and own bubbles x 530; both start at y -100 and stop at y
			// 300.
			Wire.Set( phone, "girlMessageInitAnchor", Anchor( phone, "GirlMessageInit", 220f, -100f ) );
			Wire.Set( phone, "myMessageInitAnchor", Anchor( phone, "MyMessageInit", 530f, -100f ) );
			Wire.Set( phone, "girlMessageStopAnchor", Anchor( phone, "GirlMessageStop", 220f, 300f ) );
			Wire.Set( phone, "myMessageStopAnchor", Anchor( phone, "MyMessageStop", 530f, 300f ) );
			Wire.Set( phone, "sceneModeSelect", mode );
			Wire.Fill( phone );
		}

		static Transform Anchor( Component _parent, string _name, float _x, float _y )
		{
			// Creates the anchor as a child of _parent and returns its transform for the manager
			// to keep.
			Transform t = Wire.Child( _parent, _name ).transform;
			t.localPosition = new Vector3( _x, _y, 0f );
			return t;
		}

		//=====================================================================
		// 定規選択
		//=====================================================================
		const int RULER_PAGE_FRAME = 6;				// 1ページの枠の数
		const float RULER_PAGE_WIDTH = 750f;			// 1ページの幅

		static void RulerSelect()
		{
			GameObject root = Wire.Prefab( "Scene_RulerSelect" );
			Scene_RulerSelect select = root.AddComponent<Scene_RulerSelect>();

			SelectRulerManager manager = Wire.Child<SelectRulerManager>( root, "SelectRulerManager" );
			// Set before Fill; the filled manager is then handed back to the scene by name.
			manager.mSceneEraserSelect = select;
			Wire.Fill( manager );
			Wire.Set( select, "selectRulerManager", manager );

			// 定規の枠（横にめくる一覧：1ページ 3x2 枠、指を離すと近いページへ寄る）と鍵
			ScrollManager scroll = Wire.Child<ScrollManager>( root, "RulerScroll" );
			scroll.transform.localPosition = new Vector3( 375f, 400f, 0f );
			scroll.mScrollObj = Wire.Child( scroll, "RulerList" );
			scroll.mScrollObj.transform.localPosition = new Vector3( 0f, -20f, 0f );	// 一覧は枠の少し下から
			// Ceiling division: (23 + 5) / 6 gives 4 pages.
			int pageNum = ( RULER_NUM + RULER_PAGE_FRAME - 1 ) / RULER_PAGE_FRAME;
			scroll.mEndAnchor = Wire.Child( scroll, "EndAnchor" );
			// The end anchor is the leftmost offset: -750 × 3 = -2250 for 4 pages.
			scroll.mEndAnchor.transform.localPosition = new Vector3( -RULER_PAGE_WIDTH * ( pageNum - 1 ), 0f, 0f );
			scroll.mAutoScrollAnchor = new Vector3[pageNum];
			for( int p = 0; p < pageNum; p++ ){
				// One snap point per page: 0, -750, -1500 and -2250.
				scroll.mAutoScrollAnchor[p] = new Vector3( -RULER_PAGE_WIDTH * p, 0f, 0f );
			}
			scroll.mScrollTypeHorizon = ScrollManager.SCROLL_TYPE.LEFT;
			scroll.AUTO_SCROLL_FLG = true;
			scroll.AUTO_SCROLL_NEED_LENGTH = 100f;
			scroll.EFFECTIVE_NEED_LENGTH = new Vector2( 10f, 0f );
			scroll.mEffectAreaSize = new Vector2( RULER_PAGE_WIDTH, 500f );
			select.rulerButton = new RulerFrameButton[RULER_NUM];
			// Ruler 0 has no lock, so lock i - 1 belongs to frame i.
			select.lockObj = new GameObject[RULER_NUM - 1];
			for( int i = 0; i < RULER_NUM; i++ ){
				GameObject frame = Wire.Child( scroll.mScrollObj, "RulerFrame_" + i, typeof(tk2dButtonController), typeof(RulerFrameButton) );
				int n = i % RULER_PAGE_FRAME;
				// Page i / 6 shifts x by 750. Within a page, n % 3 picks a column at -220, 0 or
				// 220, and n / 3 picks a row at 110 or -110. For example, i = 7 is page 1, n = 1,
				// placed at (750, 110).
				frame.transform.localPosition = new Vector3( RULER_PAGE_WIDTH * ( i / RULER_PAGE_FRAME ) + 220f * ( n % 3 - 1 ), 110f - 220f * ( n / 3 ), 0f );
				frame.GetComponent<tk2dButtonController>().TextureName = "ruler_frame_" + i;
				select.rulerButton[i] = frame.GetComponent<RulerFrameButton>();
				if( i > 0 ){
					select.lockObj[i - 1] = Wire.Child( frame, "Lock", typeof(tk2dSprite) );
				}
			}
			// The scroll is filled only after all frames exist under mScrollObj.
			select.mScrollManager = new ScrollManager[] { Wire.Fill( scroll ) };
			select.rulerObj = sRulers;

			Wire.Fill( select );
			// Help, its backdrop and the cluster battle anchor are hidden after Fill, since they
			// are read from the filled scene.
			select.mHelpObj.SetActive( false );
			( (GameObject)Wire.Get( select, "mHelpBack" ) ).SetActive( false );
			( (GameObject)Wire.Get( select, "clusterBattleAnchor" ) ).SetActive( false );
		}
	}
}
