/*
 * Builds the main game scene as a registered prefab made from empty objects. Each manager is
 * created as a named child of the root, its links to other parts of the scene are set by field
 * name through Wire.Set, and then Wire.Fill creates blank children for the serialized fields still
 * empty. Fill keeps any value that is already there, so every hand-set link must come before the
 * Fill call on the same component. Fields read afterwards through Wire.Get or by direct access
 * only exist once that Fill has run. The Under helper moves result-screen texts under their
 * frames.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	static partial class Scenes
	{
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
			// The course rulers are the first PlayMode.MAX entries of sRulers, one per play mode
			// in PlayMode order, while the endless list gets the whole array; Array.Copy throws if
			// sRulers is shorter than PlayMode.MAX.
			MainObjectRuler[] courseRulers = new MainObjectRuler[(int)GameSaveData.PlayMode.MAX];
			System.Array.Copy( sRulers, courseRulers, courseRulers.Length );
			Wire.Set( stageManager, "rulerPrefab", courseRulers );
			Wire.Set( stageManager, "endlessRulerPrefab", sRulers );
			ChallengeStageManager challenge = Wire.Child<ChallengeStageManager>( stageManager, "ChallengeStageManager" );
			ChallengeStageObject[] challengeStages = new ChallengeStageObject[CHALLENGE_STAGE_NUM];
			for( int i = 0; i < challengeStages.Length; i++ ){
				// Stage i is given i % GIMMICK_NUM + 1, which cycles through 1 to GIMMICK_NUM; if
				// GIMMICK_NUM were 4, stages 0 to 5 would get 1, 2, 3, 4, 1, 2. The start and goal
				// stages below pass 0 instead.
				challengeStages[i] = Stage( "ChallengeStage_" + i, i % GIMMICK_NUM + 1, true );
			}
			Wire.Set( challenge, "stegePrefab", challengeStages );
			Wire.Set( challenge, "startStagePrefab", new ChallengeStageObject[] { Stage( "ChallengeStartStage", 0, true ) } );
			Wire.Set( challenge, "goalStagePrefab", new ChallengeStageObject[] { Stage( "ChallengeGoalStage", 0, true, true ) } );
			Wire.Set( stageManager, "challengeStageManager", challenge );
			// This runs after every Set above, so the ruler arrays and the challenge manager
			// survive and only the fields left empty get blank children.
			Wire.Fill( stageManager );
			main.stageManager = stageManager;

			Main3DObjectManger objectManager = Wire.Child<Main3DObjectManger>( root, "Main3DObjectManger" );
			// The stage manager and camera shared with the rest of the scene are assigned before
			// Fill, which then leaves them as they are.
			objectManager.mStageManager = stageManager;
			objectManager.m3DCamera = main.m3DCamera;
			main.Main3DObjectManger = Wire.Fill( objectManager );

			// 定規の操作
			PlayerManager player = Wire.Child<PlayerManager>( root, "PlayerManager" );
			// The player gets the same 3D camera as the scene, wrapped in a one-element array.
			player.m3DCamera = new Camera[] { main.m3DCamera };
			player.mChallengeStageManager = stageManager;
			Wire.Set( player, "sceneMain", main );
			Wire.Fill( player, "mMultiTapEffectChild", 1 );
			// mPuckArrow and DebugGUI only exist once the Fill above has created them as children
			// named after their fields, so these lines must stay after it.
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
			// Both message anchors come from the Anchor helper, with girl messages at x 220 and
			// the player's messages at x 530, both at y 100.
			Wire.Set( words, "girlMsgInitAnchor", Anchor( words, "GirlMessageInit", 220f, 100f ) );
			Wire.Set( words, "myMsgInitAnchor", Anchor( words, "MyMessageInit", 530f, 100f ) );

			PenCrashAnimation pen = Wire.Child<PenCrashAnimation>( root, "PenCrashAnimation" );
			pen.penPrefab = new GameObject[] { Pen( "Pen_0" ) };
			pen.returnPenPrefab = new GameObject[] { Pen( "ReturnPen_0" ) };
			Wire.Fill( pen );

			CutInManager cutIn = Wire.Child<CutInManager>( root, "CutInManager" );
			// The point-add dialog is its own registered prefab rather than a child of root, and
			// only its text is linked; it is never filled.
			GameObject pointAdd = Wire.Prefab( "PointAddDialog" );
			PointAddDialog pointAddDialog = pointAdd.AddComponent<PointAddDialog>();
			Wire.Set( pointAddDialog, "mText", Wire.Child<TextMesh>( pointAdd, "Text" ) );
			cutIn.mPointAddObject = pointAddDialog;

			main.mStartDirection = Wire.Fill( Wire.Child<StartDirection>( root, "StartDirection" ) );

			// 経過時間・チャレンジの残り時間・ハート
			GameObject nowTime = Wire.Child( root, "NowTime" );
			// These time and heart links are set on main now and survive the Wire.Fill(main) at
			// the end.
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
			// The title texts and the hidden help page rely on the Fill(menu) above, which created
			// PauseMenuText and mHelpObject.
			Wire.Child<TextMesh>( menu, "PauseMenuText" ).text = "ポーズ";
			Wire.Child<TextMesh>( menu.mHelpObject, "HelpPage" ).text = "ヘルプ";
			menu.mHelpObject.SetActive( false );
			main.mMenuObject = Hidden( menu );

			// リザルト
			ResultManager result = Wire.Child<ResultManager>( root, "Result" );
			Wire.Set( result, "sceneMain", main );
			// One HeartListManager is shared by the result screen and by main's resultHeartList,
			// so both see the same hearts.
			HeartListManager resultHearts = Hearts( result, "ResultHeartList" );
			Wire.Set( result, "heartList", resultHearts );
			Wire.Set( main, "resultHeartList", resultHearts );
			// The three arrays are sized 1, 1 and 2, so Fill makes children such as namidaSprite_0
			// and namidaSprite_1; every other array keeps its existing length or becomes empty.
			Wire.Fill( result, "ConfettiEffect", 1, "mConfettiEffect", 1, "namidaSprite", 2 );
			// 出し分ける枠の中の文字
			Under( result, "endlessResultObj", "endlessNowScoreText", "endlessMaxScoreText", "pointText", "getPointBand" );
			Under( result, "getPointBand", "getPointText" );
			Under( result, "nowTimeObject", "nowTimeText" );
			Under( result, "bestTimeObject", "bestTimeText" );
			main.mResultObject = Hidden( result );

			// Main is filled last so every link set on it above is kept; fadeSprite, mHelpObject
			// and mHelpFade are read only after this call.
			Wire.Fill( main );
			( (tk2dSpriteController)Wire.Get( main, "fadeSprite" ) ).TextureName = "fade";
			main.mHelpObject.SetActive( false );
			main.mHelpFade.SetActive( false );
		}

		// リザルトの上でもシーンのルート（Scene_Main）へ送るボタン：リトライは Scene_Main がリザルトのハートから払う
		public static readonly string[] ROOT_BUTTONS = { "ClickRetryButton" };

		// 繋いだ部品 _children を同じ部品の _parent の子へ
		static void Under( Component _c, string _parent, params string[] _children )
		{
			// A GameObject field is moved by its own transform and any other field is cast to
			// Component; a null field throws. Setting Transform.parent this way keeps the world
			// position.
			foreach( string child in _children ){
				object o = Wire.Get( _c, child );
				( o is GameObject g ? g.transform : ( (Component)o ).transform ).parent = ( (GameObject)Wire.Get( _c, _parent ) ).transform;
			}
		}
	}
}
