// Replacement for the NCMB (NIFTY Cloud mobile backend) SDK and server: in process, in memory.
using System;
using System.Collections.Generic;

namespace NCMB
{
	//==================================================
	// 応答のデリゲート
	//==================================================
	public delegate void NCMBCallback(NCMBException e);
	public delegate void NCMBQueryCallback<T>(List<T> objList, NCMBException e);
	public delegate void NCMBCountCallback(int count, NCMBException e);

	/// サーバーが返したエラー
	public class NCMBException : Exception
	{
		public NCMBException(string errorMessage) : base(errorMessage)
		{
		}
	}
}
