// Stand-in for the Google Mobile Ads type GoogleMobileAds.Api.AdRequest (not its code): a request
// for an ad, made with new AdRequest.Builder().Build(); it carries nothing here.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
