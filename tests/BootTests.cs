using UnityEngine;
using Xunit;

// 起動: SceneManager 自身の Start が Resources からタイトルを読み、フェードを通して出す
public class BootTests
{
	[Fact]
	public void TheStartBringsUpTheTitleAndTypedLinesReachItsHandlers()
	{
		Game.Start();
		Assert.Equal("Scene_Title(Clone)", RulerFlick.Boot.ActiveScene().name);
		Assert.True(SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.TITLE));
		Assert.Contains("[Scene_Title", Game.Run("screen"));

		Game.Run("tap ClickSchoolSeriesButton", "wait 1");
		Assert.True(SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.SCHOOL_SERIES));
	}
}
