/*
 * Builds every prefab and scene the game loads from empty objects and registers them by name.
 * Register first makes the shared prefabs (rulers, message bubbles, fireworks), then the stage
 * prefabs, then the scenes, because goal stages and the scene builders read those shared fields.
 * Stage assembles a desk piece from Part and Body calls. It picks component types by a challenge
 * flag and a gimmick number and collects moving bodies into stageObject. Every piece sits at desk
 * height DESK_Y along a stage 16 units deep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	//==============================
	// シーンとプレハブ（Unity のアセットの代わり）：空のオブジェクトにゲームの部品を付けて繋ぎ、
	// コードが読む名前で Resources に登録する。絵は名前だけの空のスプライト
	//==============================
	static partial class Scenes
	{
		public const int HELP_PAGE_NUM = 8;				// ヘルプのページ数
		const int RULER_NUM = 23;						// 定規の数（定規選択・エンドレス・チャレンジ）
		const int CHALLENGE_STAGE_NUM = 73;				// チャレンジ用ステージの数（サーバーが番号で選ぶ）
		const float STAGE_LENGTH = 16f;					// ステージ一つの奥行き
		const float DESK_Y = 2.2f;						// 机の面の高さ（ステージは机の面が定規の高さに来るよう置かれる）
		const int GIMMICK_NUM = 5;						// 仕掛けの種類（戦車・回転・消しゴムバトル・押される物・落ちる物）
		/// <summary>
		/// Register creates StageGroup_i, BetWeenStage_i and RandomStage_i from these counts.
		/// </summary>
		const int ENDLESS_STAGE_NUM = 51;
		const int BETWEEN_STAGE_NUM = 4;
		const int RANDOM_STAGE_NUM = 3;
		static readonly string[] COURSE_NAME = { "Easy", "Normal", "Hard", "VeryHard" };
		/// <summary>
		/// Matched by index with COURSE_NAME: 5 + 11 + 13 + 15 = 44 course stages, the last of each
		/// course with a goal.
		/// </summary>
		static readonly int[] COURSE_STAGE_NUM = { 5, 11, 13, 15 };

		// 共有するプレハブ
		static MainObjectRuler[] sRulers;
		static GameObject[] sFireworks;
		static PhoneMessageScript sGirlMessage;
		static PhoneMessageScript sMyMessage;

		//---------------------------------
		// すべて組んで登録する
		//---------------------------------
		public static void Register()
		{
			sRulers = new MainObjectRuler[RULER_NUM];
			for( int i = 0; i < RULER_NUM; i++ ){
				sRulers[i] = Ruler( i );
			}
			sGirlMessage = Message( "GirlMessage", true );
			sMyMessage = Message( "MyMessage", false );
			sFireworks = new GameObject[] { Firework( 0 ), Firework( 1 ), Firework( 2 ) };

			for( int i = 0; i < ENDLESS_STAGE_NUM; i++ ){
				// Gimmicks cycle from 1 to 5: i = 0 gives 1, i = 4 gives 5, and i = 5 gives 1
				// again.
				Stage( "StageGroup_" + i, i % GIMMICK_NUM + 1 );
			}
			for( int i = 0; i < BETWEEN_STAGE_NUM; i++ ){
				Stage( "BetWeenStage_" + i );
			}
			for( int i = 0; i < RANDOM_STAGE_NUM; i++ ){
				Stage( "RandomStage_" + i );
			}
			for( int c = 0; c < COURSE_NAME.Length; c++ ){
				for( int i = 0; i < COURSE_STAGE_NUM[c]; i++ ){
					// Course stages are named like StageGroupEasy_0. Only the last index, for
					// example 4 for Easy, gets the goal.
					Stage( "StageGroup" + COURSE_NAME[c] + "_" + i, i % GIMMICK_NUM + 1, false, i == COURSE_STAGE_NUM[c] - 1 );
				}
			}

			Title();
			ModeSelect();
			RulerSelect();
			MainScene();
			Ranking();
			SchoolSeries();
		}

		//=====================================================================
		// 部品のプレハブ
		//=====================================================================
		// 定規：剛体（机が支えるので重力なし、机との摩擦の代わりに抵抗）、当たりのある本体 "Object"、選択画面で消す "Effect"
		static MainObjectRuler Ruler( int _no )
		{
			GameObject g = Wire.Prefab( "Ruler_" + _no );
			// The root carries the pack tag, and its child Object carries the ruler parts tag.
			g.tag = Define.TAG_TARGET_PACK;
			Rigidbody body = g.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.drag = 2f;
			body.angularDrag = 2f;
			GameObject obj = Wire.Child( g, "Object", typeof(MeshRenderer), typeof(BoxCollider) );
			obj.tag = Define.TAG_RULER_PARTS;
			Wire.Child( g, "Effect", typeof(ParticleSystem) );
			return Wire.Fill( g.AddComponent<MainObjectRuler>() );
		}

		// 机のステージ：始まりと終わりのアンカー（チャレンジ用も）、机の横の飾りと落書き、番号の仕掛け（0 は無し）、
		// 最後の机ならゴールと待っている女の子と花火。動く物は途中から続ける時に戻す物として stageObject に並べる
		static ChallengeStageObject Stage( string _name, int _gimmick = 0, bool _challenge = false, bool _goal = false )
		{
			GameObject g = Wire.Prefab( _name );
			Wire.Child( g, "AnchorStart" );
			// The start anchor is at z 0 and the end anchor at STAGE_LENGTH, 16.
			Wire.Child( g, "AnchorEnd" ).transform.localPosition = new Vector3( 0f, 0f, STAGE_LENGTH );
			List<Transform> moving = new List<Transform>();

			// Midway along the desk, at z 8.
			Component side = Part( g, "DeskSide", _challenge ? typeof(ChallengeDeskSide) : typeof(RulerDeskSide), 0f, STAGE_LENGTH * 0.5f );
			// Both side objects are hidden before being passed on as prefabs.
			Wire.Set( side, "sideObjectPref", new GameObject[] { Hidden( Wire.Child( side, "SideObject_0" ).transform ).gameObject, Hidden( Wire.Child( side, "SideObject_1" ).transform ).gameObject } );
			Wire.Set( Part( g, "Rakugaki", typeof(ChallengeRakugaki), 1f, 3f ), "isRockRotate", _goal );	// ゴールの机の落書きは角度を固定

			switch( _gimmick ){
			case 1:		// 戦車：定規が近づくと向かってくる
				Component tank = Part( g, "Tank", _challenge ? typeof(ChallengeTank) : typeof(TankScript), 0f, 8f );
				// Two tanks at x -1 and 1, z 12, turned 180 degrees about y so they face back
				// toward the stage start.
				GameObject[] tanks = { Part( g, "Tank_0", null, -1f, 12f ).gameObject, Part( g, "Tank_1", null, 1f, 12f ).gameObject };
				foreach( GameObject t in tanks ){
					t.transform.localRotation = Quaternion.Euler( 0f, 180f, 0f );
				}
				// Each Set returns what the next Set is called on, so all three fields go to the
				// tank centre component.
				Wire.Set( Wire.Set( Wire.Set( tank, "tank", tanks ), "centerObj", tank.gameObject ), "moveSpeed", 1f );
				break;
			case 2:		// 回る物（向きを回す物と、剛体を回す物）
				Wire.Set( Part( g, "Rotator", _challenge ? typeof(ChallengeRotate) : typeof(RulerRotate), 2f, 8f ), "rotSpeed", new Vector3( 0f, 2f, 0f ) );
				// The bar is also built with Body, so it is listed as moving.
				Wire.Set( Wire.Add( Body( g, "RotBar", -2f, 8f, moving ), _challenge ? typeof(Challenge_Rot) : typeof(Ruler_Rot) ), "ROT_SPEED", new Vector3( 0f, 1f, 0f ) );
				break;
			case 3:		// 消しゴムバトル：中心へ交互に弾き合う
				Component battle = Part( g, "EraserBattle", _challenge ? typeof(ChallengeEraserBattle) : typeof(EraserBattle), 0f, 8f );
				// Erasers at x -1.5 and 1.5, both moving bodies.
				Wire.Set( Wire.Set( battle, "eraser", new GameObject[] { Body( g, "Eraser_0", -1.5f, 8f, moving ), Body( g, "Eraser_1", 1.5f, 8f, moving ) } ), "centerObj", battle.gameObject );
				break;
			case 4:		// 定規が触れると押されて動き出す物
				// The added BoxCollider is a trigger, so contact with it arrives as a trigger
				// event.
				Component action = Part( g, "ObjectAction", _challenge ? typeof(ChallengeObjectAction) : typeof(ObjectAction), 0f, 6f );
				( (BoxCollider)Wire.Add( action.gameObject, typeof(BoxCollider) ) ).isTrigger = true;
				Wire.Set( Wire.Set( action, "mObject", Body( g, "PushObject", 0f, 8f, moving ) ), "mMoveAnchor", Part( g, "PushAnchor", null, 3f, 8f ).gameObject );
				break;
			case 5:		// 定規が触れると落ちる物
				Component fall = Part( g, "ObjectFall", typeof(ObjectFall), 0f, 6f );
				( (BoxCollider)Wire.Add( fall.gameObject, typeof(BoxCollider) ) ).isTrigger = true;
				Wire.Set( fall, "mObject", new GameObject[] { Body( g, "FallObject", 0f, 8f, moving ) } );
				break;
			}

			if( _goal ){
				// The goal trigger at z 14 lies 2 units short of the desk end. The girl waits at z
				// 16, and the fireworks at z 18 use the shared sFireworks.
				GameObject goal = Part( g, "Goal", typeof(BoxCollider), 0f, STAGE_LENGTH - 2f ).gameObject;
				goal.tag = Define.TAG_STAGE_GOAL;
				goal.collider.isTrigger = true;
				Component girl = Part( g, "Girl", typeof(GirlScript), 0f, STAGE_LENGTH );
				foreach( string eye in new string[] { "eyeOpen", "eyeHalfClose", "eyeClose" } ){
					Wire.Set( girl, eye, Wire.Child<tk2dSprite>( girl, eye ) );
				}
				( (FireworksEffect)Part( g, "Fireworks", typeof(FireworksEffect), 0f, STAGE_LENGTH + 2f ) ).mFireworksEffectPref = sFireworks;
			}

			ChallengeStageObject stage = Wire.Fill( g.AddComponent<ChallengeStageObject>() );
			// Read after Fill; this sets the challenge goal anchor to the desk end.
			stage.GetChallengeGoalAnchor().localPosition = new Vector3( 0f, 0f, STAGE_LENGTH );
			// The order follows the creation order of the Body calls.
			stage.stageObject = moving.ToArray();
			return stage;
		}

		// 机の上に置く物（_type が null なら空の物）
		static Component Part( GameObject _stage, string _name, Type _type, float _x, float _z )
		{
			GameObject g = Wire.Child( _stage, _name );
			g.transform.localPosition = new Vector3( _x, DESK_Y, _z );
			// With no type the transform is returned, so callers can always use .gameObject.
			return _type != null ? Wire.Add( g, _type ) : g.transform;
		}

		// 机の上で動く物（剛体：机が支えるので重力なし、机との摩擦の代わりに抵抗）
		static GameObject Body( GameObject _stage, string _name, float _x, float _z, List<Transform> _moving )
		{
			// Part returns the added Rigidbody, hence the cast.
			Rigidbody body = (Rigidbody)Part( _stage, _name, typeof(Rigidbody), _x, _z );
			body.useGravity = false;
			body.drag = 2f;
			_moving.Add( body.transform );
			return body.gameObject;
		}

		// 花火（上がって弾ける粒）
		static GameObject Firework( int _no )
		{
			GameObject g = Wire.Prefab( "Firework_" + _no );
			// Both the rising particles and the Explo burst live for 1 s.
			g.AddComponent<ParticleSystem>().startLifetime = 1f;
			ParticleSystem explo = Wire.Child<ParticleSystem>( g, "Explo" );
			explo.startLifetime = 1f;
			g.AddComponent<FireworksExploEffect>().mExploEffect = explo;
			return g;
		}

		// メッセージの吹き出し（女の子のはアイコン付き、自分のは『既読』付き）
		static PhoneMessageScript Message( string _name, bool _girl )
		{
			GameObject g = Wire.Prefab( _name );
			PhoneMessageScript message = g.AddComponent<PhoneMessageScript>();
			Wire.Set( message, "messageText", Wire.Child<TextMesh>( g, "Message" ) );
			Wire.Set( message, "backSprite", Wire.Child<tk2dSpriteController>( g, "Back" ) );
			if( _girl ){
				Wire.Set( message, "iconSprite", Wire.Child<tk2dSpriteController>( g, "Icon" ) );
			}else{
				TextMesh read = Wire.Child<TextMesh>( g, "ReadText" );
				read.text = "既読";
				Wire.Set( message, "readText", read.gameObject );
			}
			return message;
		}

		// ペン（子の絵の色を薄くして消える）
		static GameObject Pen( string _name )
		{
			GameObject g = Wire.Prefab( _name );
			Wire.Child( g, "Model", typeof(MeshRenderer) );
			return g;
		}

		// ハートの列
		static HeartListManager Hearts( Component _parent, string _name )
		{
			// Builds CHALLENGE_HEART_MAX heart sprites, each given the texture heart.
			HeartListManager hearts = Wire.Fill( Wire.Child<HeartListManager>( _parent, _name ), "mHeart", GameSaveData.CHALLENGE_HEART_MAX );
			foreach( tk2dSpriteController heart in (tk2dSpriteController[])Wire.Get( hearts, "mHeart" ) ){
				heart.TextureName = "heart";
			}
			return hearts;
		}

		static T Hidden<T>( T _c ) where T : Component
		{
			// Returns the same component, so a hide can be nested inside an argument, as in Stage.
			_c.gameObject.SetActive( false );
			return _c;
		}
	}
}
