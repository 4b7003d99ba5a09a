/*
 * Shared setup for the tests. Start puts a new StringWriter in place of Console output, gives
 * PlayerPrefs a new temp file unless asked not to, resets NCMBServer, the dialog answer and the
 * pause level, and then boots the game. Run passes each line to Boot.Run and joins their outputs.
 */
using System;
using System.IO;
using System.Linq;
using NCMB;
using RulerFlick;
using UnityEngine;

// テストの共通処理: 新しいセーブデータで起動し直し、打った行でゲームを動かす
static class Game
{
	// 起動してからの標準出力（Debug.Log とコマンドの出力）
	public static StringWriter Log = new StringWriter();

	// 新しい PlayerPrefs ファイル（アプリを入れ直した状態）
	public static void FreshPrefs()
	{
		// A new Guid in the file name gives each call an empty prefs file, as if the app had just
		// been installed.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "rulerflick-test-" + Guid.NewGuid() + ".txt"));
		Host.Reset();
	}

	// 新しいプロセスで起動したのと同じ状態にして、タイトルまで進める
	public static void Start(bool _freshPrefs = true)
	{
		Log = new StringWriter();
		Console.SetOut(Log);
		if (_freshPrefs) FreshPrefs();
		NCMBServer.Reset();
		DialogManager.Instance.Answer(false);
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
		Boot.Start();
	}

	// 打った行を順に実行し、出力をまとめて返す
	public static string Run(params string[] _lines)
	{
		return string.Concat(_lines.Select(Boot.Run));
	}
}
