/*
 * Builds the ranking scene prefab with two pages. One is a mode-select page whose six best-time
 * texts are linked by name. The other is a ranking page with a scroll list: its single row
 * template goes to an InfiniteScroll that starts disabled, and a Ranking_ItemManager on the same
 * content object holds the scroll, that InfiniteScroll, a separate own-rank row and the ruler
 * sprite data. Each Fill comes after the hand-set links so those links are kept.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RulerFlick
{
	static partial class Scenes
	{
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
			// Each child is named the same as the field it fills.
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
			// The template row gets a 600 by 100 size; the cast on the next line works only
			// because RankItem gave it a RectTransform.
			Ranking_Item item = RankItem( content, "Item", "Rank" );
			( (RectTransform)item.transform ).sizeDelta = new Vector2( 600f, 100f );
			InfiniteScroll infinite = content.AddComponent<InfiniteScroll>();
			Wire.Set( infinite, "itemBase", item.transform );
			infinite.enabled = false;	// 順位が届いてから並べる

			Ranking_ItemManager items = content.AddComponent<Ranking_ItemManager>();
			Wire.Set( items, "scrollRect", scroll );
			Wire.Set( items, "mInfiniteScroll", infinite );
			Wire.Set( items, "mMyRank", RankItem( rank, "MyRankItem", "MyRank" ) );
			// rulerSprite is sized to RULER_NUM entries, each a blank child named rulerSprite_i.
			RulerSpriteData rulerSprites = Wire.Fill( Wire.Child<RulerSpriteData>( rank, "RulerSpriteData" ), "rulerSprite", RULER_NUM );
			Wire.Set( items, "rulerSpriteData", rulerSprites );
			// One band texture and three crown sprites are created blank for the item manager.
			Wire.Fill( items, "mMyRankBandTex", 1, "crownSprite", 3 );
			Wire.Set( ranking, "mItemManager", items );

			// The scene's own mMyRankBandTex is sized to one blank entry.
			Wire.Fill( ranking, "mMyRankBandTex", 1 );
		}

		// 順位の一行（順位の文字の名前が "MyRank" なら自分の順位の行）
		static Ranking_Item RankItem( GameObject _parent, string _name, string _rankName )
		{
			Ranking_Item item = Wire.Child<Ranking_Item>( _parent, _name );
			// The row needs a RectTransform for uGUI layout; Add reuses one if it is already
			// there. The Text child gets its own RectTransform inside Add.
			Wire.Add( item.gameObject, typeof(RectTransform) );
			Wire.Set( item, "mRank", Wire.Child<Text>( item, _rankName ) );
			return Wire.Fill( item );
		}
	}
}
