using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	//==============================
	// シーンとプレハブ（Unity のアセットの代わり）：空のオブジェクトにゲームの部品を付けて繋ぎ、
	// コードが読む名前で Resources に登録する。絵は名前だけの空のスプライト
	//==============================
	static class Scenes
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

		//=====================================================================
		// タイトル
		//=====================================================================
		static void Title()
		{
			GameObject root = Wire.Prefab( "Scene_Title" );
			Scene_Title title = root.AddComponent<Scene_Title>();

			// 女の子（目パチ）
			tk2dSpriteController chara = Wire.Child<tk2dSpriteController>( root, "Chara" );
			GirlScript girl = chara.gameObject.AddComponent<GirlScript>();
			Wire.Set( girl, "eyeOpen", Wire.Child<tk2dSprite>( chara, "EyeOpen" ) );
			Wire.Set( girl, "eyeHalfClose", Wire.Child<tk2dSprite>( chara, "EyeHalfClose" ) );
			Wire.Set( girl, "eyeClose", Wire.Child<tk2dSprite>( chara, "EyeClose" ) );
			Wire.Set( title, "charaSprite", chara );

			Wire.Set( title, "heartList", Hearts( root.transform, "HeartList" ) );

			// 名前入力ダイアログ（入力欄の文字は TextMesh へ写して出す）
			RankingEntryManager entry = Wire.Child<RankingEntryManager>( root, "RankingEntryManager" );
			tk2dSlicedController dialog = Wire.Child<tk2dSlicedController>( entry, "UserDataDialog" );
			InputField input = Wire.Child<InputField>( dialog, "InputField" );
			input.textComponent = Wire.Child<Text>( input, "Text" );
			input.textComponent.color = new Color( 1f, 1f, 1f, 0f );
			input.characterLimit = 10;
			TextMesh caption = Wire.Child<TextMesh>( dialog, "Caption" );
			caption.text = "名前を入力してください";
			Wire.Set( entry, "mUserName", Wire.Child<TextMesh>( dialog, "UserName" ) );
			Wire.Set( entry, "mUserNameInput", input.textComponent );
			Wire.Set( entry, "mInputField", input );
			Wire.Set( entry, "mUserDataDialog", dialog );
			Wire.Set( entry, "mDialogTextNameEdit", new TextMesh[] { caption } );
			Wire.Fill( entry );
			( (GameObject)Wire.Get( entry, "mTouchGuard" ) ).SetActive( false );
			dialog.gameObject.SetActive( false );
			Wire.Set( title, "rankingEntryManager", entry );

			// オープニング（下から文字が流れる）
			OpeningManager opening = Wire.Child<OpeningManager>( root, "OpeningManager" );
			GameObject openingObject = Wire.Child( opening, "Opening" );
			TextMesh[] openingText = new TextMesh[3];
			for( int i = 0; i < openingText.Length; i++ ){
				openingText[i] = Wire.Child<TextMesh>( openingObject, "OpeningText_" + i );
				openingText[i].transform.localPosition = new Vector3( 0f, -300f - 100f * i, 0f );
				openingText[i].text = "オープニング " + ( i + 1 ) + "/" + openingText.Length;
			}
			Wire.Set( opening, "openingObject", openingObject );
			Wire.Set( opening, "openingText", openingText );
			Wire.Set( opening, "fadeSprite", Hidden( Wire.Child<tk2dSpriteController>( openingObject, "Fade" ) ) );
			Wire.Set( opening, "sceneTitle", title );
			openingObject.SetActive( false );
			Wire.Set( title, "openingManager", opening );

			Wire.Fill( title );
		}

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

		//=====================================================================
		// ゲーム本編
		//=====================================================================
		static void MainScene()
		{
			GameObject root = Wire.Prefab( "Scene_Main" );
			Scene_Main main = root.AddComponent<Scene_Main>();

			// 3D のカメラ（定規を後ろ上から追う）
			main.m3DCamera = Wire.Child<Camera>( root, "3DCamera" );
			main.m3DCamera.transform.localPosition = new Vector3( 0f, 6f, -6f );
			main.m3DCamera.transform.localRotation = Quaternion.Euler( 45f, 0f, 0f );
			main.mEffectCamera = Wire.Child<Camera>( root, "EffectCamera" );

			// ステージ
			StageManager stageManager = Wire.Child<StageManager>( root, "StageManager" );
			MainObjectRuler[] courseRulers = new MainObjectRuler[(int)GameSaveData.PlayMode.MAX];
			System.Array.Copy( sRulers, courseRulers, courseRulers.Length );
			Wire.Set( stageManager, "rulerPrefab", courseRulers );
			Wire.Set( stageManager, "endlessRulerPrefab", sRulers );
			ChallengeStageManager challenge = Wire.Child<ChallengeStageManager>( stageManager, "ChallengeStageManager" );
			ChallengeStageObject[] challengeStages = new ChallengeStageObject[CHALLENGE_STAGE_NUM];
			for( int i = 0; i < challengeStages.Length; i++ ){
				challengeStages[i] = Stage( "ChallengeStage_" + i );
			}
			Wire.Set( challenge, "stegePrefab", challengeStages );
			Wire.Set( challenge, "startStagePrefab", new ChallengeStageObject[] { Stage( "ChallengeStartStage" ) } );
			Wire.Set( challenge, "goalStagePrefab", new ChallengeStageObject[] { Stage( "ChallengeGoalStage" ) } );
			Wire.Set( stageManager, "challengeStageManager", challenge );
			Wire.Fill( stageManager );
			main.stageManager = stageManager;

			Main3DObjectManger objectManager = Wire.Child<Main3DObjectManger>( root, "Main3DObjectManger" );
			objectManager.mStageManager = stageManager;
			objectManager.m3DCamera = main.m3DCamera;
			main.Main3DObjectManger = Wire.Fill( objectManager );

			// 定規の操作
			PlayerManager player = Wire.Child<PlayerManager>( root, "PlayerManager" );
			player.m3DCamera = new Camera[] { main.m3DCamera };
			player.mChallengeStageManager = stageManager;
			Wire.Set( player, "sceneMain", main );
			Wire.Fill( player, "mMultiTapEffectChild", 1 );
			player.mPuckArrow.TextureName = "arrow";
			player.mPuckArrow.gameObject.SetActive( false );
			( (GameObject)Wire.Get( player, "DebugGUI" ) ).SetActive( false );

			// 画面の表示
			MainScreenManager screen = Wire.Fill( Wire.Child<MainScreenManager>( root, "MainScreenManager" ) );
			Wire.Fill( Wire.Child<FloorManager>( root, "FloorManager" ) );
			Wire.Fill( Wire.Child<MaxDistanceLineManager>( root, "MaxDistanceLineManager" ) );
			Wire.Fill( Wire.Child<EndlessClearManager>( root, "EndlessClearManager" ) );
			Wire.Fill( Wire.Child<TutorialManager>( root, "TutorialManager" ) );

			WordsManager words = Wire.Child<WordsManager>( root, "WordsManager" );
			Wire.Set( words, "girlMessageObj", sGirlMessage );
			Wire.Set( words, "myMessageObj", sMyMessage );
			Wire.Set( words, "girlMsgInitAnchor", Anchor( words, "GirlMessageInit", 220f, 100f ) );
			Wire.Set( words, "myMsgInitAnchor", Anchor( words, "MyMessageInit", 530f, 100f ) );

			PenCrashAnimation pen = Wire.Child<PenCrashAnimation>( root, "PenCrashAnimation" );
			pen.penPrefab = new GameObject[] { Pen( "Pen_0" ) };
			pen.returnPenPrefab = new GameObject[] { Pen( "ReturnPen_0" ) };
			Wire.Fill( pen );

			CutInManager cutIn = Wire.Child<CutInManager>( root, "CutInManager" );
			GameObject pointAdd = Wire.Prefab( "PointAddDialog" );
			PointAddDialog pointAddDialog = pointAdd.AddComponent<PointAddDialog>();
			Wire.Set( pointAddDialog, "mText", Wire.Child<TextMesh>( pointAdd, "Text" ) );
			cutIn.mPointAddObject = pointAddDialog;

			main.mStartDirection = Wire.Fill( Wire.Child<StartDirection>( root, "StartDirection" ) );

			// 経過時間・チャレンジの残り時間・ハート
			GameObject nowTime = Wire.Child( root, "NowTime" );
			Wire.Set( main, "nowTimeObject", nowTime );
			Wire.Set( main, "nowTimeText", Wire.Child<TextMesh>( nowTime, "NowTimeText" ) );
			Wire.Set( main, "bestTimeText", Wire.Child<TextMesh>( nowTime, "BestTimeText" ) );
			GameObject limitTime = Wire.Child( root, "ChallengeLimitTime" );
			Wire.Set( main, "challengeLimitTimeObj", limitTime );
			Wire.Set( main, "challengeLimitTimeText", Wire.Child<TextMesh>( limitTime, "ChallengeLimitTimeText" ) );
			Wire.Set( main, "mainHeartList", Hearts( root.transform, "MainHeartList" ) );

			// ポーズメニュー
			PauseMenuManager menu = Wire.Child<PauseMenuManager>( root, "PauseMenu" );
			Wire.Set( menu, "sceneMain", main );
			menu.mChallengeStageManager = stageManager;
			Wire.Fill( menu );
			main.mMenuObject = Hidden( menu );

			// リザルト
			ResultManager result = Wire.Child<ResultManager>( root, "Result" );
			Wire.Set( result, "sceneMain", main );
			HeartListManager resultHearts = Hearts( result, "ResultHeartList" );
			Wire.Set( result, "heartList", resultHearts );
			Wire.Set( main, "resultHeartList", resultHearts );
			Wire.Fill( result, "ConfettiEffect", 1, "mConfettiEffect", 1, "namidaSprite", 2 );
			main.mResultObject = Hidden( result );

			Wire.Fill( main );
			( (tk2dSpriteController)Wire.Get( main, "fadeSprite" ) ).TextureName = "fade";
			main.mHelpObject.SetActive( false );
			main.mHelpFade.SetActive( false );
		}

		//=====================================================================
		// ランキング（uGUI の表）
		//=====================================================================
		static void Ranking()
		{
			GameObject root = Wire.Prefab( "Scene_Ranking" );
			Scene_Ranking ranking = root.AddComponent<Scene_Ranking>();

			// モードを選ぶページ（自己ベストを出す）
			GameObject select = Wire.Child( root, "RankSelect" );
			Wire.Set( ranking, "rankSelectObject", select );
			foreach( string text in new string[] { "easyTimeText", "normalTimeText", "hardTimeText", "veryHardTimeText", "endlessScoreText", "challengeTimeText" } ){
				Wire.Set( ranking, text, Wire.Child<TextMesh>( select, text ) );
			}

			// ランキングのページ
			GameObject rank = Wire.Child( root, "Rank" );
			Wire.Set( ranking, "rankObject", rank );
			Wire.Set( ranking, "mTitle", Wire.Child<TextMesh>( rank, "Title" ) );
			Wire.Set( ranking, "girlSprite", Wire.Child<tk2dSpriteController>( rank, "Girl" ) );
			Wire.Set( ranking, "mRankChangeButton", new GameObject[] {
				Wire.Child( rank, "ChangeLastTimeButton", typeof(tk2dButtonController) ),
				Wire.Child( rank, "ChangeThisTimeButton", typeof(tk2dButtonController) ) } );

			ScrollRect scroll = Wire.Child<ScrollRect>( rank, "ScrollRect" );
			GameObject content = Wire.Child( scroll, "Content", typeof(RectTransform) );
			scroll.content = (RectTransform)content.transform;
			Ranking_Item item = RankItem( content, "Item", "Rank" );
			( (RectTransform)item.transform ).sizeDelta = new Vector2( 600f, 100f );
			InfiniteScroll infinite = content.AddComponent<InfiniteScroll>();
			Wire.Set( infinite, "itemBase", item.transform );
			infinite.enabled = false;	// 順位が届いてから並べる

			Ranking_ItemManager items = content.AddComponent<Ranking_ItemManager>();
			Wire.Set( items, "scrollRect", scroll );
			Wire.Set( items, "mInfiniteScroll", infinite );
			Wire.Set( items, "mMyRank", RankItem( rank, "MyRankItem", "MyRank" ) );
			RulerSpriteData rulerSprites = Wire.Fill( Wire.Child<RulerSpriteData>( rank, "RulerSpriteData" ), "rulerSprite", RULER_NUM );
			Wire.Set( items, "rulerSpriteData", rulerSprites );
			Wire.Fill( items, "mMyRankBandTex", 1, "crownSprite", 3 );
			Wire.Set( ranking, "mItemManager", items );

			Wire.Fill( ranking, "mMyRankBandTex", 1 );
		}

		// 順位の一行（順位の文字の名前が "MyRank" なら自分の順位の行）
		static Ranking_Item RankItem( GameObject _parent, string _name, string _rankName )
		{
			Ranking_Item item = Wire.Child<Ranking_Item>( _parent, _name );
			Wire.Add( item.gameObject, typeof(RectTransform) );
			Wire.Set( item, "mRank", Wire.Child<Text>( item, _rankName ) );
			return Wire.Fill( item );
		}

		//=====================================================================
		// 学校シリーズ（他のアプリの紹介）
		//=====================================================================
		static void SchoolSeries()
		{
			GameObject root = Wire.Prefab( "Scene_SchoolSeries" );
			Wire.Fill( root.AddComponent<Scene_SchoolSeries>(), "appPanel", 5 );
		}
	}
}
