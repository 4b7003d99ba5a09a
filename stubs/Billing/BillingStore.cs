// Stand-in for the in-app billing store: no store here, every purchase answers unpaid.
using System;

public static class BillingStore
{
	// テスト専用：テスト自身が立てた時だけ購入済みと答える
	public static bool TestAnswerPaid;

	public static void Purchase(string _sku, Action<bool> _done)
	{
		if (_done != null) {
			_done(TestAnswerPaid);
		}
	}
}
