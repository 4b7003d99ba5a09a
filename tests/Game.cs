using System;
using System.IO;
using UnityEngine;

// テストの共通処理: 新しい PlayerPrefs ファイルで起動し直す
static class Game
{
	public static void FreshPrefs()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "rulerflick-test-" + Guid.NewGuid() + ".txt"));
		Host.Reset();
	}
}
