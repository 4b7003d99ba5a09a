// Replacement for the NCMB (NIFTY Cloud mobile backend) SDK and server: in process, in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NCMB
{
	/// クラスの行の検索
	public class NCMBQuery<T> where T : NCMBObject
	{
		private const int DEFAULT_LIMIT = 100;		// サーバーの既定の取得件数

		private string mClassName;
		private List<Func<NCMBObject, bool>> mWhere = new List<Func<NCMBObject, bool>>();	// すべて満たす条件
		private List<NCMBQuery<T>> mOr;														// どれかを満たす検索
		private List<KeyValuePair<string, bool>> mOrder = new List<KeyValuePair<string, bool>>();	// キーと降順か

		/// <summary>
		/// Any value is accepted here, while the SDK rejects a limit below 1 or above 1000.
		/// </summary>
		public int Limit { get; set; }

		public NCMBQuery(string className)
		{
			mClassName = className;
			Limit = DEFAULT_LIMIT;
		}

		public static NCMBQuery<T> Or(List<NCMBQuery<T>> queries)
		{
			NCMBQuery<T> query = new NCMBQuery<T>(queries[0].mClassName);
			query.mOr = new List<NCMBQuery<T>>(queries);
			return query;
		}

		//==================================================
		// 並び順
		//==================================================
		public NCMBQuery<T> OrderByAscending(string key)
		{
			mOrder.Clear();
			return AddAscendingOrder(key);
		}

		public NCMBQuery<T> OrderByDescending(string key)
		{
			mOrder.Clear();
			return AddDescendingOrder(key);
		}

		public NCMBQuery<T> AddAscendingOrder(string key)
		{
			mOrder.Add(new KeyValuePair<string, bool>(key, false));
			return this;
		}

		public NCMBQuery<T> AddDescendingOrder(string key)
		{
			mOrder.Add(new KeyValuePair<string, bool>(key, true));
			return this;
		}

		//==================================================
		// 条件
		//==================================================
		public NCMBQuery<T> WhereEqualTo(string key, object value)
		{
			return Where(key, value, (field, v) => NCMBServer.IsEqual(field, v));
		}

		public NCMBQuery<T> WhereNotEqualTo(string key, object value)
		{
			return Where(key, value, (field, v) => !NCMBServer.IsEqual(field, v));
		}

		public NCMBQuery<T> WhereLessThan(string key, object value)
		{
			return Where(key, value, (field, v) => NCMBServer.Compare(field, v) < 0);
		}

		public NCMBQuery<T> WhereLessThanOrEqualTo(string key, object value)
		{
			return Where(key, value, (field, v) => NCMBServer.Compare(field, v) <= 0);
		}

		public NCMBQuery<T> WhereGreaterThan(string key, object value)
		{
			return Where(key, value, (field, v) => NCMBServer.Compare(field, v) > 0);
		}

		public NCMBQuery<T> WhereGreaterThanOrEqualTo(string key, object value)
		{
			return Where(key, value, (field, v) => NCMBServer.Compare(field, v) >= 0);
		}

		public NCMBQuery<T> WhereNotContainedIn(string key, IEnumerable values)
		{
			return Where(key, values, (field, v) => !((ArrayList)v).Cast<object>().Any(x => NCMBServer.IsEqual(field, x)));
		}

		/// 値は送った時点のものをサーバーの形にして持つ
		private NCMBQuery<T> Where(string key, object value, Func<object, object, bool> test)
		{
			object v = NCMBServer.Normalize(value);
			mWhere.Add(row => test(NCMBServer.Field(row, key), v));
			return this;
		}

		//==================================================
		// 送信
		//==================================================
		public void FindAsync(NCMBQueryCallback<T> callback)
		{
			if (NCMBServer.Failing())
			{
				NCMBDispatcher.Post(() => callback(null, NCMBServer.FailError()));
				return;
			}
			// Unlike the SDK, where the server answers over the network, the rows are matched at
			// once in memory, so rows saved later in the same frame are missing; only the reply
			// waits for the dispatcher.
			List<T> list = Run().Take(Limit).Select(row => (T)NCMBServer.Copy(row)).ToList();
			NCMBDispatcher.Post(() => callback(list, null));
		}

		public void CountAsync(NCMBCountCallback callback)
		{
			if (NCMBServer.Failing())
			{
				NCMBDispatcher.Post(() => callback(0, NCMBServer.FailError()));
				return;
			}
			int count = Run().Count();
			NCMBDispatcher.Post(() => callback(count, null));
		}

		private bool Matches(NCMBObject row)
		{
			return (mOr == null || mOr.Any(q => q.Matches(row))) && mWhere.All(test => test(row));
		}

		/// 条件に合う行を並び順に（OrderBy は安定なので、同順位は登録順）
		private IEnumerable<NCMBObject> Run()
		{
			return NCMBServer.Rows(mClassName).Where(Matches).OrderBy(row => row, Comparer<NCMBObject>.Create(CompareRows)).ToList();
		}

		private int CompareRows(NCMBObject a, NCMBObject b)
		{
			foreach (KeyValuePair<string, bool> order in mOrder)
			{
				object x = NCMBServer.Field(a, order.Key);
				object y = NCMBServer.Field(b, order.Key);
				// 値の無い行は昇順で先頭
				int c = x == null ? (y == null ? 0 : -1) : (y == null ? 1 : NCMBServer.Compare(x, y) ?? 0);
				if (c != 0)
				{
					return order.Value ? -c : c;
				}
			}
			return 0;
		}
	}
}
