// Stand-in for the Google Mobile Ads SDK (AdMob): no ad is ever loaded, so a banner never shows.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom,
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public BannerView(string _adUnitId, AdSize _size, AdPosition _position)
		{
		}

		// 広告の配信はない：読み込みは成功しない
		public void LoadAd(AdRequest _request)
		{
		}

		// 読み込まれていないバナーは表示されない
		public void Show()
		{
		}

		public void Hide()
		{
		}
	}
}
