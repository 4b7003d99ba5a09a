/*
 * Builds the boot scene that stays for the whole game and drives the game from typed text lines.
 * Build registers every scene prefab through Scenes.Register, then puts the managers under one
 * inactive root and activates it at the end. Start resets the host, builds, and steps frames until
 * the title is shown and idle. Run parses one line and hands it to Command, whose helpers fake
 * touches, keys, dialog answers, text input and physics contacts; Run then advances game time.
 * ScreenText reports what is visible and audible, finds the current scene through ActiveScene, and
 * is what the screen command prints.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	//==============================
	// 起動シーン（Unity が最初に読むシーンの代わり）と、打ち込まれた行での操作
	// ゲームの間ずっといるマネージャーを空のオブジェクトから組み、シーンのプレハブを Resources に登録する
	//==============================
	public static class Boot
	{
		public const float STEP_TIME = 0.5f;	// 一行ごとに回す時間
		const int DRAG_FRAMES = 6;				// ドラッグの移動にかけるフレーム数
		const float SECOND_FINGER_X = 60f;		// 二本指のドラッグの二本目の指の位置（一本目の右）
		const float TITLE_WAIT_MAX = 30f;		// タイトルが出るまで待つ上限

		//---------------------------------
		// 起動シーンを組む（Host.Reset() の後なら何度でも）。ルートを返す
		//---------------------------------
		public static GameObject Build()
		{
			Scenes.Register();

			// 組み終わるまで非アクティブ：繋ぎ終えてから Awake が走る
			GameObject root = new GameObject( "Boot" );
			root.SetActive( false );

			//============ カメラ（tk2d の 2D カメラ：750x1334 の画面を左下原点で写す）
			tk2dCamera mainCamera = Wire.Child<tk2dCamera>( root, "MainCamera" );
			mainCamera.gameObject.tag = "MainCamera";
			// Half of the 1334-pixel screen height, so the orthographic view spans exactly 1334
			// units vertically.
			mainCamera.camera.orthographicSize = 1334f * 0.5f;
			// (375, 667) is the centre of the 750x1334 screen, which is what puts world (0, 0) at
			// its bottom-left corner.
			mainCamera.transform.localPosition = new Vector3( 375f, 667f, -10f );

			GlobalCameraManager cameraManager = Wire.Child<GlobalCameraManager>( root, "GlobalCameraManager" );
			// mMainCamera must be assigned before Wire.Fill runs on this manager. The lines after
			// Fill dereference mRightTopAnchor and the size texts, so Fill has to come before
			// them.
			cameraManager.mMainCamera = mainCamera;
			Wire.Fill( cameraManager );
			// Pins the right-top anchor to the screen corner (750, 1334) in the camera's pixel
			// space.
			cameraManager.mRightTopAnchor.localPosition = new Vector3( 750f, 1334f, 0f );
			cameraManager.mWindowWidthText.gameObject.SetActive( false );
			cameraManager.mWindowHeightText.gameObject.SetActive( false );

			//============ シーン切り替え・フェード
			LoadingManager loadingManager = Wire.Fill( Wire.Child<LoadingManager>( root, "LoadingManager" ) );
			// The fade sprite stays hidden until a scene change shows it.
			loadingManager.mFadeSprite.TextureName = "fade";
			loadingManager.mFadeSprite.gameObject.SetActive( false );

			SceneManager sceneManager = Wire.Child<SceneManager>( root, "SceneManager" );
			// Assigned before Fill so the scene manager is wired to this exact loading manager.
			sceneManager.mLoadingManager = loadingManager;
			Wire.Fill( sceneManager );

			//============ 音・タッチ
			AudioManager audioManager = Wire.Child<AudioManager>( root, "AudioManager" );
			// Clip lengths in seconds: 120 for each music track and 0.3 for each effect. For
			// example, a 0.3 s effect becomes 300 samples at 1000 Hz.
			audioManager.mBgmSource = Sounds( audioManager, "bgm_", typeof(AudioManager.BGM_INDEX), 120f );
			audioManager.mSeSource = Sounds( audioManager, "se_", typeof(AudioManager.SE_INDEX), 0.3f );
			Wire.Child<TouchManager>( root, "TouchManager" );

			GirlVoiceManager voiceManager = Wire.Child<GirlVoiceManager>( root, "GirlVoiceManager" );
			// One voice list per play mode value below MAX, so the girl index used in names equals
			// the play mode number.
			GirlVoiceManager.VoiceList[] voiceList = new GirlVoiceManager.VoiceList[(int)GameSaveData.PlayMode.MAX];
			for( int girl = 0; girl < voiceList.Length; girl++ ){
				GameObject girlVoice = Wire.Child( voiceManager, "Girl_" + girl );
				voiceList[girl].voiceSource = new AudioSource[(int)GirlVoiceManager.VOICE_INDEX.MAX_NUM];
				for( int i = 0; i < voiceList[girl].voiceSource.Length; i++ ){
					voiceList[girl].voiceSource[i] = Wire.Child<AudioSource>( girlVoice, ( (GirlVoiceManager.VOICE_INDEX)i ).ToString() );
					// Clip names follow voice_<girl>_<VOICE_INDEX name> and each clip is 3 seconds
					// long. ScreenText prints these names for sources that are playing.
					voiceList[girl].voiceSource[i].clip = Clip( "voice_" + girl + "_" + (GirlVoiceManager.VOICE_INDEX)i, 3f );
				}
			}
			// Assigned by a field name string, so the compiler cannot catch a rename of that field
			// in GirlVoiceManager; the same holds for every Wire.Set and Wire.Get below.
			Wire.Set( voiceManager, "voiceList", voiceList );

			//============ ダイアログ
			BuildDialogManager( root );

			ToastManager toastManager = Wire.Fill( Wire.Child<ToastManager>( root, "ToastManager" ) );
			// Toast timings: 0.3 s fades, a backdrop alpha of 0.8 and a 1.5 s interval.
			toastManager.FADE_TIME = 0.3f;
			toastManager.FADE_ALPHA = 0.8f;
			toastManager.FADE_INTERVAL = 1.5f;
			// Both start fully transparent, so no toast is visible until one is shown.
			toastManager.mBackFade.color = new Color( 0f, 0f, 0f, 0f );
			toastManager.mToastText.color = new Color( 1f, 1f, 1f, 0f );

			Wire.Fill( Wire.Child<ScreenShotManager>( root, "ScreenShotManager" ) );

			HelpManager helpManager = Wire.Child<HelpManager>( root, "HelpManager" );
			GameObject helpObject = Wire.Child( helpManager, "HelpObject" );
			Wire.Set( helpManager, "helpObject", helpObject );
			// Japanese and English pages are built the same way under one HelpObject. Each set is
			// HELP_PAGE_NUM pages long.
			Wire.Set( helpManager, "helpList", Pages( helpObject, "Help_", Scenes.HELP_PAGE_NUM ) );
			Wire.Set( helpManager, "helpListEnglish", Pages( helpObject, "HelpEnglish_", Scenes.HELP_PAGE_NUM ) );
			Wire.Fill( helpManager );

			//============ ポイント獲得ダイアログ
			PointGetManager pointGetManager = Wire.Child<PointGetManager>( root, "PointGetManager" );
			GameObject pointDialog = Wire.Child( pointGetManager, "mDialogAnchor" );
			Wire.Set( pointGetManager, "mDialogAnchor", pointDialog );
			GameObject rewardButton = Wire.Child( pointDialog, "mRewardButton", typeof(tk2dButtonController) );
			Wire.Set( pointGetManager, "mRewardButton", rewardButton );
			Object_Stress stress = Wire.Child<Object_Stress>( rewardButton, "Stress" );
			// The stress effect pulses the reward button's own transform, at speed 5 up to 1.05
			// scale.
			stress.mSprite = new Transform[] { rewardButton.transform };
			Wire.Set( stress, "STRESS_SPEED", 5f );
			Wire.Set( stress, "STRESS_SCALE", 1.05f );
			Wire.Set( pointGetManager, "mRewardButtonStress", stress );
			// Filled after every field set by name above; the extra arguments pass mRewradAnchor
			// with a count of 2.
			Wire.Fill( pointGetManager, "mRewradAnchor", 2 );
			// The dialog and the touch block are hidden only after Fill, because mTouchBlock is
			// read from the filled manager.
			pointDialog.SetActive( false );
			( (GameObject)Wire.Get( pointGetManager, "mTouchBlock" ) ).SetActive( false );

			//============ 通信・広告・課金
			NiftyNetwork niftyNetwork = Wire.Child<NiftyNetwork>( root, "NiftyNetwork" );
			// The access dialog is created, filled and assigned before its parent is filled, so
			// the parent's Fill already has it.
			AccessDialog accessDialog = Wire.Fill( Wire.Child<AccessDialog>( niftyNetwork, "AccessDialog" ) );
			Wire.Set( niftyNetwork, "accessDialog", accessDialog );
			Wire.Fill( niftyNetwork );

			// 広告（自社広告のネイティブ広告の枠を３つ、閉じておく）
			AdManager adManager = Wire.Child<AdManager>( root, "AdManager" );
			// Three native ad slots, numbered 0 to 2, each built closed by NativeAd.
			adManager.imNativeAdParam_0.adObj = NativeAd( adManager, 0 );
			adManager.imNativeAdParam_1.adObj = NativeAd( adManager, 1 );
			adManager.imNativeAdParam_2.adObj = NativeAd( adManager, 2 );
			Wire.Fill( adManager, "mNativeHouseAd", 2, "mNativeHouseAdEn", 2 );
			// 課金（ストアに登録した商品と、買ったポイントを置くキー）
			BillingManager billingManager = Wire.Child<BillingManager>( root, "BillingManager" );
			// A single store product: SKU point_1000 grants 1000 points, kept under the SHOP_POINT
			// prefs key.
			billingManager.mBillingSettings = new BillingManager.BillingSetting[] { new BillingManager.BillingSetting { SKU = "point_1000", GetPoint = 1000 } };
			billingManager.PointPrefsKey = "SHOP_POINT";
			Wire.Fill( billingManager );
			Wire.Fill( Wire.Child<GameCenterManagerCustom>( root, "GameCenterManagerCustom" ) );

			// Activating only here means each child's Awake runs with all the wiring above already
			// in place. Activating earlier would let managers wake with empty fields.
			root.SetActive( true );
			return root;
		}

		// 音（音の名前の子に、その名前の空のクリップを付ける。MAX_NUM は除く）
		static AudioSource[] Sounds( Component _parent, string _prefix, Type _index, float _length )
		{
			// Drops the enum's last name, relying on it being the terminating count. For example,
			// an enum of 4 names yields 3 sources at indices 0 to 2, so a source's slot equals its
			// enum value.
			string[] names = Enum.GetNames( _index );
			AudioSource[] sources = new AudioSource[names.Length - 1];
			for( int i = 0; i < sources.Length; i++ ){
				sources[i] = Wire.Child<AudioSource>( _parent, names[i] );
				sources[i].clip = Clip( _prefix + names[i], _length );
			}
			return sources;
		}

		static AudioClip Clip( string _name, float _length )
		{
			// lengthSamples is seconds × 1000 in a mono, non-streamed 1000 Hz clip, so 120 s gives
			// 120000 samples. No sample data is written; the clip only carries a name and a
			// length.
			return AudioClip.Create( _name, (int)( _length * 1000 ), 1, 1000, false );
		}

		// ネイティブ広告の枠（自社広告を出す。ゲージの動き方の曲線を一つ）
		static NativeAdManager NativeAd( AdManager _adManager, int _no )
		{
			// The curve rises linearly from (0, 0) to (1, 1). It is added to the AnimetionCarve
			// list before Fill.
			NativeAdManager nativeAd = Wire.Child<NativeAdManager>( _adManager, "NativeAd_" + _no );
			( (List<AnimationCurve>)Wire.Get( nativeAd, "AnimetionCarve" ) ).Add( new AnimationCurve( new Keyframe( 0f, 0f ), new Keyframe( 1f, 1f ) ) );
			Wire.Fill( nativeAd );
			// UI Buttons make the ad image and the ad button clickable.
			nativeAd.mAdTex.gameObject.AddComponent<Button>();
			nativeAd.mAdButton.gameObject.AddComponent<Button>();
			// 枠に収まらない説明文は流す
			nativeAd.mAdDescription.rectTransform.sizeDelta = new Vector2( 400f, 40f );
			NativeAdTextScroll scroll = nativeAd.mAdDescription.gameObject.AddComponent<NativeAdTextScroll>();
			Wire.Set( scroll, "mText", nativeAd.mAdDescription );
			Wire.Set( scroll, "SCROLL_SPEED", 100f );
			Wire.Set( scroll, "START_INTERVAL", 1f );
			// Slots start hidden, and AdManager receives the closed slot.
			nativeAd.gameObject.SetActive( false );
			return nativeAd;
		}

		// ヘルプのページ（ヘルプを開くまで隠す）
		static GameObject[] Pages( GameObject _parent, string _name, int _num )
		{
			GameObject[] pages = new GameObject[_num];
			for( int i = 0; i < _num; i++ ){
				// Page i shows sprite help_image_i and a label counted from 1; for example, i = 0
				// of 8 gives ヘルプ 1/8.
				pages[i] = Wire.Child( _parent, _name + i, typeof(tk2dSprite) );
				pages[i].GetComponent<tk2dSprite>().SetSprite( "help_image_" + i );
				Wire.Child<TextMesh>( pages[i], "HelpPage" ).text = "ヘルプ " + ( i + 1 ) + "/" + _num;
				pages[i].SetActive( false );
			}
			return pages;
		}

		// tk2d のダイアログ：このオブジェクト / Window / ButtonAnchor / ボタン
		static void BuildDialogManager( GameObject _root )
		{
			Tk2dDialogManager dialogManager = Wire.Child<Tk2dDialogManager>( _root, "Tk2dDialogManager" );
			// mWindow is assigned first because WindowBack, Message and ButtonAnchor are created
			// beneath it.
			dialogManager.mWindow = Wire.Child( dialogManager, "Window" );
			dialogManager.mWindowBack = Wire.Child( dialogManager.mWindow, "WindowBack", typeof(tk2dSlicedSprite) ).transform;
			dialogManager.mMessage = Wire.Child<TextMesh>( dialogManager.mWindow, "Message" );
			dialogManager.mButtonAnchor = Wire.Child( dialogManager.mWindow, "ButtonAnchor" ).transform;
			// Buttons sit 120 units below the window centre, under the message.
			dialogManager.mButtonAnchor.localPosition = new Vector3( 0f, -120f, 0f );

			// The prefab's tk2dButtonController targets its own GameObject and sends ClickButton
			// there, where Tk2dDialogButton is attached. PressDialog looks buttons up under
			// mButtonAnchor by BUTTON_BASE_NAME plus a number.
			GameObject button = Wire.Prefab( "DialogButton" );
			tk2dButtonController texture = (tk2dButtonController)Wire.Add( button, typeof(tk2dButtonController) );
			texture.SetTarget( button );
			texture.SetMessageName( "ClickButton" );
			Tk2dDialogButton dialogButton = button.AddComponent<Tk2dDialogButton>();
			dialogButton.mTexture = texture;
			dialogManager.mButtonPrefab = dialogButton;
		}

		//---------------------------------
		// 起動してタイトルが出るまで回す（テストの入口）
		//---------------------------------
		public static void Start()
		{
			// Reset comes first so Build starts fresh. Frames are then stepped in increments of
			// 1/FrameRate of game time; at 60 fps the 30 s limit allows at most 1800 frames.
			Host.Reset();
			Build();
			for( float t = 0f; t < TITLE_WAIT_MAX; t += 1f / Host.FrameRate ){
				Host.Frame();
				SceneManager sceneManager = SingletonCustom<SceneManager>.Instance;
				// Ready means the scene manager reports TITLE, no fade is running and a Scene_
				// root is active. If this never holds, the loop ends silently at the time limit.
				if( sceneManager != null && sceneManager.CheckNowScene( SceneManager.SCENE_TYPE.TITLE ) && !sceneManager.GetFadeFlg() && ActiveScene() != null ){
					break;
				}
			}
		}

		//---------------------------------
		// 表示中のシーン（SceneManager の下のアクティブなシーンのルート）
		//---------------------------------
		public static GameObject ActiveScene()
		{
			SceneManager sceneManager = SingletonCustom<SceneManager>.Instance;
			if( sceneManager == null ){
				return null;
			}
			// Returns the first active direct child whose name starts with Scene_, so a clone name
			// such as Scene_Title(Clone) still matches. Deeper objects and inactive scenes are
			// ignored.
			foreach( Transform child in sceneManager.transform ){
				if( child.gameObject.activeInHierarchy && child.name.StartsWith( "Scene_" ) ){
					return child.gameObject;
				}
			}
			return null;
		}

		//---------------------------------
		// 一行を実行し、出力した文を返す（quit なら null）。wait 以外は行の後に STEP_TIME だけ回す
		//   tap <Message> [int] / dialog <n> / type <text> / drag x0 y0 x1 y1 [2] / key <KeyCode>
		//   contact <object> <tag> / leave / wait <seconds> / screen / quit
		//---------------------------------
		public static string Run( string _line )
		{
			// Splits on spaces and tabs and drops empty entries, so repeated spaces do not create
			// empty words.
			string[] words = _line.Trim().Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
			// Blank lines and lines starting with # return an empty string and advance no time.
			if( words.Length == 0 || words[0].StartsWith( "#" ) ){
				return string.Empty;
			}
			StringBuilder output = new StringBuilder();
			try{
				// Only quit makes Command return false. That is the one case where Run returns
				// null and skips the time step.
				if( !Command( words, _line, output ) ){
					return null;
				}
			}catch( Exception e ) when ( e is IndexOutOfRangeException || e is FormatException || e is ArgumentException ){
				output.AppendLine( "? " + _line.Trim() );
			}
			Console.Write( output.ToString() );
			// wait has already advanced its own duration inside Command, so it skips the fixed
			// step. For example, wait 2 advances exactly 2 s, while any other line advances 0.5 s.
			if( words[0] != "wait" ){
				Host.Run( STEP_TIME );
			}
			return output.ToString();
		}

		// 一行の命令（quit なら false）
		static bool Command( string[] _words, string _line, StringBuilder _output )
		{
			switch( _words[0] ){
			case "quit":
				Application.Quit();
				return false;
			case "tap":
				// The optional integer is boxed so that null can mean no argument.
				Tap( _words[1], _words.Length > 2 ? (object)int.Parse( _words[2] ) : null, _output );
				break;
			case "dialog":
				PressDialog( int.Parse( _words[1] ), _output );
				break;
			case "type":
				// Takes the raw line after the five characters of "type " so the text keeps its
				// inner spacing. A bare type line throws ArgumentOutOfRangeException, which Run
				// catches as an ArgumentException.
				TypeText( _line.TrimStart().Substring( 5 ), _output );
				break;
			case "drag":
				Drag( new Vector3( float.Parse( _words[1] ), float.Parse( _words[2] ), 0f ), new Vector3( float.Parse( _words[3] ), float.Parse( _words[4] ), 0f ), _words.Length > 5 && _words[5] == "2" );
				break;
			case "key":
				// The name must match a KeyCode member exactly; otherwise Enum.Parse throws
				// ArgumentException and Run prints ?.
				Input.SetKeyDown( (KeyCode)Enum.Parse( typeof(KeyCode), _words[1] ) );
				break;
			case "contact":
				Contact( _words[1], _words[2], _output );
				break;
			case "leave":
				// Pausing and resuming in one command mimics leaving the app and coming back.
				Host.ApplicationPause( true );
				Host.ApplicationPause( false );
				break;
			case "wait":
				Host.Run( float.Parse( _words[1] ) );
				break;
			case "screen":
				_output.Append( ScreenText() );
				break;
			default:
				_output.AppendLine( "? " + _line.Trim() );
				break;
			}
			return true;
		}

		//---------------------------------
		// tap: 指が触れて動かずに離れ、表示中のそのボタンがメッセージを送る
		//---------------------------------
		static void Tap( string _message, object _arg, StringBuilder _output )
		{
			// Presses and releases at the current pointer position over two frames without moving,
			// so the game sees a tap. The message is then delivered directly rather than through
			// hit testing.
			Input.SetMouse( true, Input.mousePosition );
			Host.Frame();
			Input.SetMouse( false, Input.mousePosition );
			Host.Frame();
			// Messages listed in Scenes.ROOT_BUTTONS have the scene root searched before its
			// children.
			GameObject target = FindReceiver( ActiveScene(), _message, _arg != null, Array.IndexOf( Scenes.ROOT_BUTTONS, _message ) >= 0 );
			if( target == null ){
				_output.AppendLine( "no receiver for " + _message );
				return;
			}
			if( _arg != null ){
				target.SendMessage( _message, _arg );
			}else{
				target.SendMessage( _message );
			}
		}

		// 数の付いたボタン（tap の [int]）なら引数一つで受ける物
		static bool HasReceiver( GameObject _g, string _message, bool _withArg )
		{
			// Walks each component's class chain up to, but not including, MonoBehaviour, using
			// DeclaredOnly so each level is listed once. A method matches with zero or one
			// parameter, or only with exactly one when an argument is given. For example, tap
			// Select 3 accepts Select(int) but not Select().
			foreach( MonoBehaviour mb in _g.GetComponents<MonoBehaviour>() ){
				for( Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType ){
					foreach( MethodInfo m in t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ){
						if( m.Name == _message && m.GetParameters().Length < 2 && ( !_withArg || m.GetParameters().Length == 1 ) ){
							return true;
						}
					}
				}
			}
			return false;
		}

		// 表示中のシーンの中（リザルトやメニューなど上に出ている物）を先に、それからシーンのルート（_rootFirst なら先）、起動シーンのマネージャーを探す
		static GameObject FindReceiver( GameObject _scene, string _message, bool _withArg, bool _rootFirst )
		{
			List<GameObject> order = new List<GameObject>();
			if( _scene != null ){
				// GetComponentsInChildren includes the scene root itself, so the root is left out
				// here and reinserted at the front or the end according to _rootFirst.
				foreach( Transform t in _scene.GetComponentsInChildren<Transform>() ){
					if( t.gameObject != _scene ){
						order.Add( t.gameObject );
					}
				}
				order.Insert( _rootFirst ? 0 : order.Count, _scene );
			}
			// Then every active MonoBehaviour, which brings in the boot managers. Objects already
			// listed may appear again, but the first active match wins.
			foreach( MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>() ){
				order.Add( mb.gameObject );
			}
			foreach( GameObject g in order ){
				if( g.activeInHierarchy && HasReceiver( g, _message, _withArg ) ){
					return g;
				}
			}
			return null;
		}

		//---------------------------------
		// dialog n: 開いている tk2d ダイアログの n 番のボタン、無ければネイティブダイアログ（0:はい 1:いいえ）
		//---------------------------------
		static void PressDialog( int _no, StringBuilder _output )
		{
			Tk2dDialogManager dialogManager = SingletonCustom<Tk2dDialogManager>.Instance;
			if( dialogManager != null && dialogManager.IsOpenDialog() ){
				// A missing button and a Press that returns false both report the same error.
				Transform button = dialogManager.mButtonAnchor.Find( Tk2dDialogManager.BUTTON_BASE_NAME + _no );
				if( button == null || !button.GetComponent<tk2dButton>().Press() ){
					_output.AppendLine( "no dialog button " + _no );
				}
				return;
			}
			// Only 0 answers yes; any other number, such as 2, answers no.
			if( !DialogManager.Instance.Answer( _no == 0 ) ){
				_output.AppendLine( "no dialog open" );
			}
		}

		//---------------------------------
		// type: 表示中の入力欄へ文字を打つ（端末のキーボードの代わり）
		//---------------------------------
		static void TypeText( string _text, StringBuilder _output )
		{
			// Writes into the first active input field found and raises onEndEdit by hand, since
			// assigning text from code does not end editing. Among several active fields, the
			// choice follows the order FindObjectsOfType returns.
			foreach( InputField field in UnityEngine.Object.FindObjectsOfType<InputField>() ){
				if( field.isActiveAndEnabled ){
					field.text = _text;
					field.onEndEdit.Invoke( field.text );
					return;
				}
			}
			_output.AppendLine( "no input field" );
		}

		//---------------------------------
		// drag: 画面のピクセルで指を動かす（押す・数フレームかけて動かす・離す）
		//   二本指なら二本目は一本目の右 SECOND_FINGER_X に並んで動く
		//---------------------------------
		static void Drag( Vector3 _from, Vector3 _to, bool _twoFingers = false )
		{
			Vector3 second = new Vector3( SECOND_FINGER_X, 0f, 0f );
			// Steps DRAG_FRAMES + 1 frames at evenly spaced positions. For example, from (100,
			// 200) to (400, 200) x goes 100, 150, … 400.
			for( int i = 0; i <= DRAG_FRAMES; i++ ){
				Vector3 pos = Vector3.Lerp( _from, _to, (float)i / DRAG_FRAMES );
				Input.SetMouse( true, pos );
				// The second finger is set every frame and is off when _twoFingers is false, so a
				// one-finger drag clears any earlier second touch.
				Input.SetSecondTouch( _twoFingers, pos + second );
				Host.Frame();
			}
			// The release gets no frame of its own; the step that Run advances next delivers it.
			Input.SetMouse( false, _to );
			Input.SetSecondTouch( false, _to + second );
		}

		//---------------------------------
		// contact: 物理エンジンの代わりに、その物がそのタグの物に触れた事を知らせる
		//---------------------------------
		static void Contact( string _name, string _tag, StringBuilder _output )
		{
			GameObject target = GameObject.Find( _name );
			if( target == null ){
				_output.AppendLine( "no object " + _name );
				return;
			}
			// 触れる物：その体の一部の当たり（定規の当たりが体の子であるように）。タグごとに一組を作り、次からは使い回す
			GameObject other = GameObject.Find( _tag + "/" + _tag );
			if( other == null ){
				GameObject body = new GameObject( _tag );
				body.tag = _tag;
				other = new GameObject( _tag );
				other.tag = _tag;
				other.transform.parent = body.transform;
				other.AddComponent<BoxCollider>();
			}
			// The collider is moved onto the target so any position check on contact finds them
			// together.
			other.transform.position = target.transform.position;
			Collider collider = other.GetComponent<Collider>();
			// Both the trigger and the collision message use DontRequireReceiver, so a target that
			// handles only one of them, or neither, raises no error.
			target.SendMessage( "OnTriggerEnter", collider, SendMessageOptions.DontRequireReceiver );
			target.SendMessage( "OnCollisionEnter", new Collision( other, Vector3.zero, new ContactPoint( target.transform.position, Vector3.up ) { otherCollider = collider } ), SendMessageOptions.DontRequireReceiver );
		}

		//---------------------------------
		// screen: 表示中の文字、鳴っている音（クリップの名前）、開いているダイアログ
		//---------------------------------
		public static string ScreenText()
		{
			StringBuilder s = new StringBuilder();
			GameObject scene = ActiveScene();
			// The scene name drops (Clone), giving for example [Scene_Title]; with no active scene
			// the header is [-].
			s.AppendLine( "[" + ( scene != null ? scene.name.Replace( "(Clone)", string.Empty ) : "-" ) + "]" );
			Tk2dDialogManager dialogManager = SingletonCustom<Tk2dDialogManager>.Instance;
			foreach( TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>() ){
				// TextMesh entries need non-empty text and positive alpha. The dialog message is
				// left out here because the dialog line below prints it.
				if( text.text != string.Empty && text.color.a > 0f && ( dialogManager == null || text != dialogManager.mMessage ) ){
					s.AppendLine( "  " + text.name + ": " + OneLine( text.text ) );
				}
			}
			foreach( tk2dTextMesh text in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>() ){
				if( text.isActiveAndEnabled && text.text != string.Empty ){
					s.AppendLine( "  " + text.name + ": " + OneLine( text.text ) );
				}
			}
			foreach( Text text in UnityEngine.Object.FindObjectsOfType<Text>() ){
				if( text.isActiveAndEnabled && text.text != string.Empty && text.color.a > 0f ){
					s.AppendLine( "  " + text.name + ": " + OneLine( text.text ) );
				}
			}
			string sounds = string.Empty;
			// Lists the clip names of playing sources, which are the bgm_, se_ and voice_ names
			// given in Build.
			foreach( AudioSource source in UnityEngine.Object.FindObjectsOfType<AudioSource>() ){
				if( source.isPlaying && source.clip != null ){
					sounds += " " + source.clip.name;
				}
			}
			if( sounds != string.Empty ){
				s.AppendLine( "  sound:" + sounds );
			}
			if( dialogManager != null && dialogManager.IsOpenDialog() ){
				s.Append( "  dialog: " + OneLine( dialogManager.mMessage.text ) );
				// Each active button prints its number, after stripping BUTTON_BASE_NAME, plus its
				// current sprite name.
				foreach( Transform button in dialogManager.mButtonAnchor ){
					if( button.gameObject.activeSelf ){
						s.Append( " [" + button.name.Replace( Tk2dDialogManager.BUTTON_BASE_NAME, string.Empty ) + ":" + button.GetComponent<tk2dSprite>().CurrentSprite.name + "]" );
					}
				}
				s.AppendLine();
			}
			if( DialogManager.Instance.OpenMessage != null ){
				s.AppendLine( "  native dialog: " + OneLine( DialogManager.Instance.OpenMessage ) + " [0:yes] [1:no]" );
			}
			return s.ToString();
		}

		static string OneLine( string _text )
		{
			// Drops carriage returns and joins lines with " / ", so a, CR LF, b becomes "a / b".
			return _text.Replace( "\r", string.Empty ).Replace( "\n", " / " );
		}
	}
}
