/*
 * Internal hook pair that mirrors IInAppPurchaseHandler: a purchase-finished notice and a SKU
 * validity check.
 */
namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	internal interface IInAppPurchaseListener
	{
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
		bool FireIsValidPurchase(string sku);
	}
}
