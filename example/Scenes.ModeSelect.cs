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
			Wire.Set( phone, "girlMessageInitAnchor", Anchor( phone, "GirlMessageInit", 220f, -100f ) );
			Wire.Set( phone, "myMessageInitAnchor", Anchor( phone, "MyMessageInit", 530f, -100f ) );
			Wire.Set( phone, "girlMessageStopAnchor", Anchor( phone, "GirlMessageStop", 220f, 300f ) );
			Wire.Set( phone, "myMessageStopAnchor", Anchor( phone, "MyMessageStop", 530f, 300f ) );
			Wire.Set( phone, "sceneModeSelect", mode );
			Wire.Fill( phone );
		}

		static Transform Anchor( Component _parent, string _name, float _x, float _y )
		{
			Transform t = Wire.Child( _parent, _name ).transform;
			t.localPosition = new Vector3( _x, _y, 0f );
			return t;
		}

		//=====================================================================
		// 定規選択
		//=====================================================================
		static void RulerSelect()
		{
			GameObject root = Wire.Prefab( "Scene_RulerSelect" );
			Scene_RulerSelect select = root.AddComponent<Scene_RulerSelect>();

			SelectRulerManager manager = Wire.Child<SelectRulerManager>( root, "SelectRulerManager" );
			manager.mSceneEraserSelect = select;
			Wire.Fill( manager );
			Wire.Set( select, "selectRulerManager", manager );

			// 定規の枠（スクロールする一覧）と鍵
			ScrollManager scroll = Wire.Child<ScrollManager>( root, "RulerList" );
			select.rulerButton = new RulerFrameButton[RULER_NUM];
			select.lockObj = new GameObject[RULER_NUM - 1];
			for( int i = 0; i < RULER_NUM; i++ ){
				GameObject frame = Wire.Child( scroll, "RulerFrame_" + i, typeof(tk2dButtonController), typeof(RulerFrameButton) );
				frame.GetComponent<tk2dButtonController>().TextureName = "ruler_frame_" + i;
				select.rulerButton[i] = frame.GetComponent<RulerFrameButton>();
				if( i > 0 ){
					select.lockObj[i - 1] = Wire.Child( frame, "Lock", typeof(tk2dSprite) );
				}
			}
			select.mScrollManager = new ScrollManager[] { Wire.Fill( scroll ) };
			select.rulerObj = sRulers;

			Wire.Fill( select );
			select.mHelpObj.SetActive( false );
			( (GameObject)Wire.Get( select, "mHelpBack" ) ).SetActive( false );
			( (GameObject)Wire.Get( select, "clusterBattleAnchor" ) ).SetActive( false );
		}
	}
}
