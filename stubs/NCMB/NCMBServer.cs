// Replacement for the NCMB (NIFTY Cloud mobile backend) SDK and server: in process, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace NCMB
{
	/// サーバー：クラスごとの行をメモリに持つ。最初の行はデータファイルから読む
	public static class NCMBServer
	{
		private const string DATA_FILE = "NCMB/server-data.json";
		private const string ID_CHARS = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

		/// true の間、すべての応答がエラーになる（ホスト・テスト用）
		public static bool Fail;

		/// 0 以上なら、この数の要求に答えた後で Fail になる（通信の途中で切れる。ホスト・テスト用）
		public static int FailAfter = -1;

		/// サーバーの時計（UTC）：実時刻から、端末の時間（Time.realtimeSinceStartup）と同じ速さで進む。
		/// 代入でサーバーの時刻を合わせる（ホスト・テスト用）
		public static DateTime Now
		{
			get { return sClockStart.AddSeconds(Time.realtimeSinceStartup); }
			set { sClockStart = value.AddSeconds(-Time.realtimeSinceStartup); }
		}
		private static DateTime sClockStart = DateTime.UtcNow;

		private static Dictionary<string, List<NCMBObject>> sClasses;
		private static System.Random sRandom = new System.Random();

		/// データファイルを読み直し、行・届いていない応答・Fail・時計を初期状態に戻す
		public static void Reset()
		{
			Fail = false;
			FailAfter = -1;
			Now = DateTime.UtcNow;
			NCMBDispatcher.Clear();
			sClasses = Load();
		}

		//==================================================
		// 行
		//==================================================
		internal static List<NCMBObject> Rows(string className)
		{
			if (sClasses == null)
			{
				sClasses = Load();
			}
			List<NCMBObject> rows;
			if (!sClasses.TryGetValue(className, out rows))
			{
				rows = new List<NCMBObject>();
				sClasses[className] = rows;
			}
			return rows;
		}

		/// 新規登録か更新。objectId・日時はサーバーが付け、応答で手元のオブジェクトに入る
		internal static void Save(NCMBObject obj, NCMBCallback callback)
		{
			if (Failing())
			{
				Reply(callback, FailError());
				return;
			}
			List<NCMBObject> rows = Rows(obj.ClassName);
			DateTime now = Now;
			NCMBObject row;
			if (obj.ObjectId == null)
			{
				row = new NCMBObject(obj.ClassName);
				row.ObjectId = NewId();
				row.CreateDate = now;
				rows.Add(row);
			}
			else
			{
				row = rows.Find(r => r.ObjectId == obj.ObjectId);
				if (row == null)
				{
					Reply(callback, new NCMBException("No data available."));
					return;
				}
			}
			foreach (KeyValuePair<string, object> field in obj.mFields)
			{
				row.mFields[field.Key] = Normalize(field.Value);
			}
			row.UpdateDate = now;

			// Unlike the SDK, whose callback runs when the HTTP response arrives, the stored row
			// changes at once and only the objectId, dates and callback wait for the next frame,
			// so a query sent in the same frame already sees the row.
			string objectId = row.ObjectId;
			DateTime? createDate = row.CreateDate;
			NCMBDispatcher.Post(() => {
				obj.ObjectId = objectId;
				obj.CreateDate = createDate;
				obj.UpdateDate = now;
				if (callback != null)
				{
					callback(null);
				}
			});
		}

		private static void Reply(NCMBCallback callback, NCMBException e)
		{
			NCMBDispatcher.Post(() => {
				if (callback != null)
				{
					callback(e);
				}
			});
		}

		/// この要求がエラーになるか
		internal static bool Failing()
		{
			// Unlike the SDK, which fails when the server cannot be reached, failure here comes
			// only from Fail or FailAfter: with FailAfter = 2 the first two requests pass, and the
			// third sets Fail and fails, as does every later one until Reset.
			if (FailAfter >= 0 && FailAfter-- == 0)
			{
				Fail = true;
			}
			return Fail;
		}

		internal static NCMBException FailError()
		{
			return new NCMBException("Server unreachable.");
		}

		private static string NewId()
		{
			StringBuilder id = new StringBuilder();
			for (int i = 0; i < 16; i++)
			{
				id.Append(ID_CHARS[sRandom.Next(ID_CHARS.Length)]);
			}
			return id.ToString();
		}

		/// 検索結果に渡す行の写し
		internal static NCMBObject Copy(NCMBObject row)
		{
			NCMBObject copy = new NCMBObject(row.ClassName);
			copy.ObjectId = row.ObjectId;
			copy.CreateDate = row.CreateDate;
			copy.UpdateDate = row.UpdateDate;
			foreach (KeyValuePair<string, object> field in row.mFields)
			{
				copy.mFields[field.Key] = Normalize(field.Value);
			}
			return copy;
		}

		//==================================================
		// 値
		//==================================================
		/// 行のキーの値（objectId・createDate・updateDate はサーバーの項目）
		internal static object Field(NCMBObject row, string key)
		{
			switch (key)
			{
			case "objectId":
				return row.ObjectId;
			case "createDate":
				return row.CreateDate;
			case "updateDate":
				return row.UpdateDate;
			}
			object value;
			row.mFields.TryGetValue(key, out value);
			return value;
		}

		/// サーバーが返す形（JSON のまま）：数値は double、配列は ArrayList
		internal static object Normalize(object value)
		{
			if (value == null || value is string || value is bool || value is DateTime)
			{
				return value;
			}
			IEnumerable list = value as IEnumerable;
			if (list != null)
			{
				ArrayList result = new ArrayList();
				foreach (object item in list)
				{
					result.Add(Normalize(item));
				}
				return result;
			}
			IConvertible number = value as IConvertible;
			if (number != null && number.GetTypeCode() >= TypeCode.SByte && number.GetTypeCode() <= TypeCode.Decimal)
			{
				return number.ToDouble(CultureInfo.InvariantCulture);
			}
			return value;
		}

		internal static bool IsEqual(object a, object b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}
			return (Compare(a, b) ?? (a.Equals(b) ? 0 : 1)) == 0;
		}

		/// 数値・文字列・日時の比較（比べられない組は null）
		internal static int? Compare(object a, object b)
		{
			if (a is double && b is double)
			{
				return ((double)a).CompareTo((double)b);
			}
			if (a is string && b is string)
			{
				return string.CompareOrdinal((string)a, (string)b);
			}
			if (a is DateTime && b is DateTime)
			{
				return ((DateTime)a).ToUniversalTime().CompareTo(((DateTime)b).ToUniversalTime());
			}
			return null;
		}

		//==================================================
		// データファイル
		//==================================================
		private static Dictionary<string, List<NCMBObject>> Load()
		{
			Dictionary<string, List<NCMBObject>> classes = new Dictionary<string, List<NCMBObject>>();
			string path = Path.Combine(AppContext.BaseDirectory, DATA_FILE);
			using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
			{
				foreach (JsonProperty cls in document.RootElement.EnumerateObject())
				{
					List<NCMBObject> rows = new List<NCMBObject>();
					foreach (JsonElement element in cls.Value.EnumerateArray())
					{
						NCMBObject row = new NCMBObject(cls.Name);
						foreach (JsonProperty field in element.EnumerateObject())
						{
							switch (field.Name)
							{
							case "objectId":
								row.ObjectId = field.Value.GetString();
								break;
							case "createDate":
								row.CreateDate = ParseDate(field.Value.GetString());
								break;
							case "updateDate":
								row.UpdateDate = ParseDate(field.Value.GetString());
								break;
							default:
								row.mFields[field.Name] = FromJson(field.Value);
								break;
							}
						}
						rows.Add(row);
					}
					classes[cls.Name] = rows;
				}
			}
			return classes;
		}

		private static DateTime ParseDate(string text)
		{
			return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
		}

		private static object FromJson(JsonElement element)
		{
			switch (element.ValueKind)
			{
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray())
				{
					list.Add(FromJson(item));
				}
				return list;
			}
			return null;
		}
	}
}
