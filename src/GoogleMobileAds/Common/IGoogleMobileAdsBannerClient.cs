using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common {
	/// <summary>
	/// Google mobile ads client interface
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient {
		/// <summary>
		/// CreateBannerView must run before LoadAd, Show, Hide or Destroy can act on a banner.
		/// </summary>
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		void LoadAd(AdRequest request);
		void ShowBannerView();
		void HideBannerView();
		void DestroyBannerView();
	}
}
