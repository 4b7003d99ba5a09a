/*
 * Checks the GameSaveData defaults on a fresh install, the point and heart limits, and a
 * Serializable save/load round trip. xUnit creates a new instance per test, and the constructor
 * calls Game.FreshPrefs, so each test starts from an empty prefs file.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// セーブデータ: 新しく入れた時の既定値、上限と下限、読んだデータを呼び出し側へ
public class SaveDataTests
{
	public SaveDataTests() { Game.FreshPrefs(); }

	[Fact]
	public void GameSaveDataGettersGiveTheirDefaultsOnAFreshInstall()
	{
		Assert.Equal(0, GameSaveData.GetRulerPoint());
		// With no record, the best time is above 3599 seconds, beyond any time the display can
		// show.
		Assert.True(GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY) > 3599);
		Assert.Equal(0, GameSaveData.GetEndlessMaxScore());
		Assert.False(GameSaveData.IsRulerUnlock(5));
		Assert.False(GameSaveData.IsPenUnlock(1));
		Assert.Equal(-1, GameSaveData.LoadStageData(0, 0));
		Assert.Equal(0, GameSaveData.LoadEndlessClearData());
		Assert.Equal(GameSaveData.CHALLENGE_HEART_MAX, GameSaveData.GetHeartNum());
	}

	[Fact]
	public void PointsStopAtTheirCapAndHeartsAtZero()
	{
		// 9999990 + 100 would be 10000090, but points stop at 9999999.
		GameSaveData.AddRulerPoint(9999990);
		GameSaveData.AddRulerPoint(100);
		Assert.Equal(9999999, GameSaveData.GetRulerPoint());
		// Hearts are clamped into 0 through CHALLENGE_HEART_MAX, so -1 becomes 0 and 9 becomes the
		// maximum.
		GameSaveData.SetHeartNum(-1);
		Assert.Equal(0, GameSaveData.GetHeartNum());
		GameSaveData.SetHeartNum(9);
		Assert.Equal(GameSaveData.CHALLENGE_HEART_MAX, GameSaveData.GetHeartNum());
	}

	[Fact]
	public void SerializableLoadDataHandsTheLoadedDataToTheCaller()
	{
		Serializable.SaveData("SER", new List<int> { 7, 8 });
		List<int> loaded = null;
		// LoadData fills the caller's variable through ref, replacing its null.
		Serializable.LoadData("SER", ref loaded);
		Assert.Equal(new List<int> { 7, 8 }, loaded);
	}
}
