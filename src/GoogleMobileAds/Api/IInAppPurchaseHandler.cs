namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseHandler
	{
		/// <summary>
		/// Invoked if there is a purchase request from a user.
		/// This will need to be setup in the platform code
		/// </summary>
		void OnInAppPurchaseFinished(GoogleMobileAds.Api.IInAppPurchaseResult result);
		
		/// <summary>
		/// Reports whether the given sku may be bought.
		/// </summary>
		bool IsValidPurchase(string sku);
		
		string AndroidPublicKey {get;}
	}
}
