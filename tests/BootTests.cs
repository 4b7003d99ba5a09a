/*
 * Boots the game, checks that the title scene comes up, then taps the school series button and
 * checks that the fade pauses the game until `wait 1` has passed, leaving the title inactive and
 * the school series scene active.
 */
using UnityEngine;
using Xunit;

// 起動: SceneManager 自身の Start が Resources からタイトルを読み、フェードを通して出す
public class BootTests
{
	[Fact]
	public void TheStartBringsUpTheTitleAndNextSceneGoesThroughTheFade()
	{
		Game.Start();
		GameObject title = RulerFlick.Boot.ActiveScene();
		Assert.Equal("Scene_Title(Clone)", title.name);
		Assert.Contains("[Scene_Title", Game.Run("screen"));

		// 暗転中はゲームが止まり、明けるとポーズが解けて次のシーンが出る
		Game.Run("tap ClickSchoolSeriesButton");
		Assert.True(SingletonCustom<SceneManager>.Instance.GetFadeFlg());
		Assert.True(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		Game.Run("wait 1");
		Assert.False(SingletonCustom<SceneManager>.Instance.GetFadeFlg());
		Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		Assert.False(title.activeSelf);
		Assert.Equal("Scene_SchoolSeries(Clone)", RulerFlick.Boot.ActiveScene().name);
	}
}
