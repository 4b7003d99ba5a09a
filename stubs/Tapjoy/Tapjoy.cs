// Stand-in for the Tapjoy SDK (TapjoyUnity): never connects, no content is ever available, the balance is 0.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnAwardCurrencyResponse;
		public static event Action<string> OnAwardCurrencyResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnEarnedCurrency;
		public static event Action OnVideoStart;
		public static event Action<string> OnVideoError;
		public static event Action OnVideoComplete;

		// 接続先がないので接続は成立しない（失敗の通知から再接続されるので通知もしない）
		public static void Connect()
		{
		}

		// 残高は常に0
		public static void GetCurrencyBalance()
		{
			if (OnGetCurrencyBalanceResponse != null) {
				// The answer is raised synchronously inside this call, whereas the real SDK
				// answers later from its server; with no listener attached nothing happens.
				OnGetCurrencyBalanceResponse("", 0);
			}
		}
	}

	public class TJActionRequest
	{
		public void Completed()
		{
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		public static event Action<TJPlacement, TJActionRequest, string> OnPurchaseRequest;
		public static event Action<TJPlacement, TJActionRequest, string, int> OnRewardRequest;

		private string mName;

		public static TJPlacement CreatePlacement(string _name)
		{
			TJPlacement placement = new TJPlacement();
			placement.mName = _name;
			return placement;
		}

		public string GetName()
		{
			return mName;
		}

		public bool IsContentAvailable()
		{
			return false;
		}

		// 未接続なのでリクエストは失敗する
		public void RequestContent()
		{
			if (OnRequestFailure != null) {
				// The failure is also raised synchronously, with a fixed reason string.
				OnRequestFailure(this, "not connected");
			}
		}

		// 表示できるコンテンツはない
		public void ShowContent()
		{
		}
	}
}
