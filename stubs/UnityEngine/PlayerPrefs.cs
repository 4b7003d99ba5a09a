// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, in memory, written on Save() to the file named by PLAYERPREFS_FILE.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// 値は型付き: 'i' int, 'f' float, 's' string
		static Dictionary<string, (char type, string value)> sPrefs;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "rulerflick-prefs.txt") : path;
			}
		}

		// ファイルの 1 行: 型 <tab> base64(キー) <tab> base64(値)
		static Dictionary<string, (char type, string value)> Prefs
		{
			get
			{
				if (sPrefs != null) return sPrefs;
				sPrefs = new Dictionary<string, (char, string)>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3) sPrefs[Decode(p[1])] = (p[0][0], Decode(p[2]));
					}
				}
				return sPrefs;
			}
		}
		static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		static string Decode(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

		static string Get(string key, char type)
		{
			return Prefs.TryGetValue(key, out var v) && v.type == type ? v.value : null;
		}

		public static void SetInt(string key, int value) { Prefs[key] = ('i', value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) { Prefs[key] = ('s', value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		/// <summary>
		/// Only this call writes the file. Unity also writes preferences to disk by itself when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (var pair in Prefs) lines.Add(pair.Value.type + "\t" + Encode(pair.Key) + "\t" + Encode(pair.Value.value));
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(FilePath, lines);
		}

		// Host.Reset: 次の利用でファイルから読み直す (再起動)
		internal static void Forget() { sPrefs = null; }
	}
}
