/*
 * Builds the title and school-series scene prefabs. Title assembles the blinking girl, the heart
 * list, a name-entry dialog built on a uGUI InputField, and a three-line opening. It sets each
 * hand-made link on its component before that component's Fill, then deactivates the dialog, its
 * touch guard and the opening so they start hidden. SchoolSeries only sizes an array of five app
 * panels.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	static partial class Scenes
	{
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
			// The field's own Text is drawn at alpha 0 and is also passed on as mUserNameInput;
			// input is capped at 10 characters.
			input.textComponent.color = new Color( 1f, 1f, 1f, 0f );
			input.characterLimit = 10;
			InputCheck check = input.gameObject.AddComponent<InputCheck>();
			Wire.Set( check, "text", input );
			// The listener ignores the new text and calls Check on each change; InputCheck reaches
			// the field through the text link set just above.
			input.onValueChange.AddListener( _text => check.Check() );
			TextMesh caption = Wire.Child<TextMesh>( dialog, "Caption" );
			caption.text = "名前を入力してください";
			Wire.Set( entry, "mUserName", Wire.Child<TextMesh>( dialog, "UserName" ) );
			Wire.Set( entry, "mUserNameInput", input.textComponent );
			Wire.Set( entry, "mInputField", input );
			Wire.Set( entry, "mUserDataDialog", dialog );
			Wire.Set( entry, "mDialogTextNameEdit", new TextMesh[] { caption } );
			Wire.Fill( entry );
			( (GameObject)Wire.Get( entry, "mTouchGuard" ) ).SetActive( false );
			// The touch guard was created by Fill and switched off on the line above; the dialog
			// itself also starts inactive.
			dialog.gameObject.SetActive( false );
			Wire.Set( title, "rankingEntryManager", entry );

			// オープニング（下から文字が流れる。閉じている間は止まる）
			OpeningManager opening = Wire.Child<OpeningManager>( root, "Opening" );
			GameObject openingObject = opening.gameObject;
			TextMesh[] openingText = new TextMesh[3];
			for( int i = 0; i < openingText.Length; i++ ){
				openingText[i] = Wire.Child<TextMesh>( openingObject, "OpeningText_" + i );
				// Lines are stacked downward 100 units apart starting at y -300, so i = 0, 1, 2
				// sit at -300, -400, -500 and read "オープニング 1/3" to "3/3".
				openingText[i].transform.localPosition = new Vector3( 0f, -300f - 100f * i, 0f );
				openingText[i].text = "オープニング " + ( i + 1 ) + "/" + openingText.Length;
			}
			Wire.Set( opening, "openingObject", openingObject );
			Wire.Set( opening, "openingText", openingText );
			Wire.Set( opening, "fadeSprite", Hidden( Wire.Child<tk2dSpriteController>( openingObject, "Fade" ) ) );
			Wire.Set( opening, "sceneTitle", title );
			// This is the OpeningManager's own object, so turning it off also stops that
			// component's updates until it is shown again.
			openingObject.SetActive( false );
			Wire.Set( title, "openingManager", opening );

			Wire.Fill( title );
		}


		//=====================================================================
		// 学校シリーズ（他のアプリの紹介）
		//=====================================================================
		static void SchoolSeries()
		{
			GameObject root = Wire.Prefab( "Scene_SchoolSeries" );
			// Only appPanel is sized, to five blank entries; no other link is set by hand.
			Wire.Fill( root.AddComponent<Scene_SchoolSeries>(), "appPanel", 5 );
		}
	}
}
