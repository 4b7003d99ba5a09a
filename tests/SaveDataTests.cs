using System.Collections.Generic;
using UnityEngine;
using Xunit;

// セーブデータ: 保存した値が読み戻せて、再起動(ファイルからの読み直し)後も残る
public class SaveDataTests
{
	public SaveDataTests() { Game.FreshPrefs(); }

	[Fact]
	public void PlayerPrefsCustomValuesSurviveARestart()
	{
		PlayerPrefsCustom.SetVector3("POS", new Vector3(1.5f, -2f, 3.25f));
		PlayerPrefsCustom.SetIntArray("INTS", 3, 1, 4);
		PlayerPrefsCustom.SetStringArray("NAMES", "a", "b");
		PlayerPrefs.Save();
		Host.Reset();

		Assert.Equal(new Vector3(1.5f, -2f, 3.25f), PlayerPrefsCustom.GetVector3("POS"));
		Assert.Equal(new[] { 3, 1, 4 }, PlayerPrefsCustom.GetIntArray("INTS"));
		Assert.Equal(new[] { "a", "b" }, PlayerPrefsCustom.GetStringArray("NAMES"));
	}

	[Fact]
	public void GameSaveDataGettersGiveTheirDefaultsOnAFreshInstall()
	{
		Assert.Equal(0, GameSaveData.GetRulerPoint());
		Assert.True(GameSaveData.GetBestTime(GameSaveData.PlayMode.EASY) > 3599);
		Assert.Equal(0, GameSaveData.GetEndlessMaxScore());
		Assert.False(GameSaveData.IsRulerUnlock(5));
		Assert.False(GameSaveData.IsPenUnlock(1));
		Assert.Equal(-1, GameSaveData.LoadStageData(0, 0));
		Assert.Equal(0, GameSaveData.LoadEndlessClearData());
		Assert.Equal(GameSaveData.CHALLENGE_HEART_MAX, GameSaveData.GetHeartNum());
	}

	[Fact]
	public void GameSaveDataKeepsWhatIsSavedAcrossARestart()
	{
		GameSaveData.AddRulerPoint(2000);
		GameSaveData.ReduceRulerPoint(500);
		GameSaveData.OpenRuler(5);
		GameSaveData.SetBestTime(GameSaveData.PlayMode.HARD, 65.25);
		GameSaveData.SetHeartNum(2);
		GameSaveData.SetContinueFlg(true);
		GameSaveData.SetPlayMode(GameSaveData.PlayMode.NORMAL);
		GameSaveData.SetChallengeStageData(new[] { 4, 0, 2 });
		GameSaveData.OpenPen(2);
		GameSaveData.SaveMapData(0, 3, 2);
		GameSaveData.SetEndlessMaxScore(345);
		PlayerPrefs.Save();
		Host.Reset();

		Assert.Equal(1500, GameSaveData.GetRulerPoint());
		Assert.True(GameSaveData.IsRulerUnlock(5));
		Assert.Equal(65.25, GameSaveData.GetBestTime(GameSaveData.PlayMode.HARD));
		Assert.Equal(2, GameSaveData.GetHeartNum());
		Assert.True(GameSaveData.GetContinueFlg());
		Assert.Equal(new[] { 4, 0, 2 }, GameSaveData.GetChallengeStageData());
		Assert.True(GameSaveData.IsPenUnlock(2));
		Assert.Equal(2, GameSaveData.LoadStageData(0, 3));
		Assert.Equal(345, GameSaveData.GetEndlessMaxScore());
	}

	[Fact]
	public void PointsStopAtTheirCapAndHeartsAtZero()
	{
		GameSaveData.AddRulerPoint(9999990);
		GameSaveData.AddRulerPoint(100);
		Assert.Equal(9999999, GameSaveData.GetRulerPoint());
		GameSaveData.SetHeartNum(-1);
		Assert.Equal(0, GameSaveData.GetHeartNum());
		GameSaveData.SetHeartNum(9);
		Assert.Equal(GameSaveData.CHALLENGE_HEART_MAX, GameSaveData.GetHeartNum());
	}

	[Fact]
	public void TheDebugUnlockOfRulerSelectIsReadByGameSaveData()
	{
		PlayerPrefs.SetString("PREF_PUCK_OPEN38", EncDec.EncryptString(1.ToString(), GameSaveData.pass));
		Assert.True(GameSaveData.IsRulerUnlock(38));
	}

	[Fact]
	public void SerializableAndPlayerPrefsUtilityGiveBackWhatTheySaved()
	{
		Serializable.SaveData("SER", new List<int> { 7, 8 });
		List<int> loaded = null;
		Serializable.Loaddata("SER", ref loaded);
		Assert.Equal(new List<int> { 7, 8 }, loaded);

		PlayerPrefsUtility.SaveList("LIST", new List<string> { "x", "y" });
		PlayerPrefsUtility.SaveDict("DICT", new Dictionary<string, int> { { "k", 3 } });
		Assert.Equal(new List<string> { "x", "y" }, PlayerPrefsUtility.LoadList<string>("LIST"));
		Assert.Equal(3, PlayerPrefsUtility.LoadDict<string, int>("DICT")["k"]);
	}
}
