// Stand-in for the Google Mobile Ads type GoogleMobileAds.Api.InterstitialAd (not its code): a
// full screen ad that is loaded, shown once, and destroyed; each step is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !destroyed;
			Debug.Log(":: GoogleMobileAds :: InterstitialAd " + adUnitId + " :: LoadAd :: loaded " + loaded);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		/// <summary> Shows the loaded ad; it must be loaded again before it can show again. </summary>
		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				Debug.Log(":: GoogleMobileAds :: InterstitialAd " + adUnitId + " :: Show");
			}
		}

		public void Destroy()
		{
			loaded = false;
			destroyed = true;
			Debug.Log(":: GoogleMobileAds :: InterstitialAd " + adUnitId + " :: Destroy");
		}
	}
}
