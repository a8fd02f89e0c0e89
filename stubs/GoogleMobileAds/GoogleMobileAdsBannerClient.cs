// Stand-in for the Google Mobile Ads banner client (not its code): implements the first commit's
// IGoogleMobileAdsBannerClient; it keeps whether a banner exists and whether it is shown, and logs.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	public class GoogleMobileAdsBannerClient : IGoogleMobileAdsBannerClient
	{
		public bool HasBanner { get; private set; }
		public bool IsShown { get; private set; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			HasBanner = true;
			// A new banner shows as soon as it is made.
			IsShown = true;
			Debug.Log(":: GoogleMobileAds :: CreateBannerView :: " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Debug.Log(":: GoogleMobileAds :: LoadAd :: " + (HasBanner ? "banner loaded" : "no banner"));
		}

		public void ShowBannerView()
		{
			IsShown = HasBanner;
			Debug.Log(":: GoogleMobileAds :: ShowBannerView :: shown " + IsShown);
		}

		public void HideBannerView()
		{
			IsShown = false;
			Debug.Log(":: GoogleMobileAds :: HideBannerView");
		}

		public void DestroyBannerView()
		{
			HasBanner = false;
			IsShown = false;
			Debug.Log(":: GoogleMobileAds :: DestroyBannerView");
		}
	}
}
