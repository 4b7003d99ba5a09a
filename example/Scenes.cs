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
		const int ENDLESS_STAGE_NUM = 51;
		const int BETWEEN_STAGE_NUM = 4;
		const int RANDOM_STAGE_NUM = 3;
		static readonly string[] COURSE_NAME = { "Easy", "Normal", "Hard", "VeryHard" };
		static readonly int[] COURSE_STAGE_NUM = { 5, 11, 13, 15 };

		// 共有するプレハブ
		static MainObjectRuler[] sRulers;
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

			for( int i = 0; i < ENDLESS_STAGE_NUM; i++ ){
				Stage( "StageGroup_" + i );
			}
			for( int i = 0; i < BETWEEN_STAGE_NUM; i++ ){
				Stage( "BetWeenStage_" + i );
			}
			for( int i = 0; i < RANDOM_STAGE_NUM; i++ ){
				Stage( "RandomStage_" + i );
			}
			for( int c = 0; c < COURSE_NAME.Length; c++ ){
				for( int i = 0; i < COURSE_STAGE_NUM[c]; i++ ){
					Stage( "StageGroup" + COURSE_NAME[c] + "_" + i );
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
			g.tag = Define.TAG_MY_PACK;
			Rigidbody body = g.AddComponent<Rigidbody>();
			body.useGravity = false;
			body.drag = 2f;
			body.angularDrag = 2f;
			GameObject obj = Wire.Child( g, "Object", typeof(MeshRenderer), typeof(BoxCollider) );
			obj.tag = Define.TAG_RULER_PARTS;
			Wire.Child( g, "Effect", typeof(ParticleSystem) );
			return Wire.Fill( g.AddComponent<MainObjectRuler>() );
		}

		// 机のステージ：始まりと終わりのアンカー（チャレンジ用も）
		static ChallengeStageObject Stage( string _name )
		{
			GameObject g = Wire.Prefab( _name );
			Wire.Child( g, "AnchorStart" );
			Wire.Child( g, "AnchorEnd" ).transform.localPosition = new Vector3( 0f, 0f, STAGE_LENGTH );
			ChallengeStageObject stage = Wire.Fill( g.AddComponent<ChallengeStageObject>() );
			stage.GetChallengeGoalAnchor().localPosition = new Vector3( 0f, 0f, STAGE_LENGTH );
			return stage;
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
			HeartListManager hearts = Wire.Fill( Wire.Child<HeartListManager>( _parent, _name ), "mHeart", GameSaveData.CHALLENGE_HEART_MAX );
			foreach( tk2dSpriteController heart in (tk2dSpriteController[])Wire.Get( hearts, "mHeart" ) ){
				heart.TextureName = "heart";
			}
			return hearts;
		}

		static T Hidden<T>( T _c ) where T : Component
		{
			_c.gameObject.SetActive( false );
			return _c;
		}
	}
}
