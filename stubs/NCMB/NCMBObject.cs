// Replacement for the NCMB (NIFTY Cloud mobile backend) SDK and server: in process, in memory.
using System;
using System.Collections.Generic;

namespace NCMB
{
	/// クラスの１行（データストアのオブジェクト）
	public class NCMBObject
	{
		internal Dictionary<string, object> mFields = new Dictionary<string, object>();

		public string ClassName { get; private set; }
		public string ObjectId { get; set; }
		public DateTime? CreateDate { get; internal set; }
		public DateTime? UpdateDate { get; internal set; }

		public NCMBObject(string className)
		{
			ClassName = className;
		}

		/// 値（サーバーから来た行では、数値は double、配列は ArrayList）
		public object this[string key]
		{
			get { return mFields[key]; }
			set { mFields[key] = value; }
		}

		/// キーに値があるか
		public bool CheckIsDataAvailable(string key)
		{
			object value;
			return mFields.TryGetValue(key, out value) && value != null;
		}

		/// 保存（objectId が無ければ新規登録、あれば更新）
		public void SaveAsync()
		{
			SaveAsync(null);
		}

		public void SaveAsync(NCMBCallback callback)
		{
			NCMBServer.Save(this, callback);
		}
	}
}
