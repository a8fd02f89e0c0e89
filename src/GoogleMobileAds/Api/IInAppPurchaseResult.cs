/*
 * A completed purchase, giving its ProductId and a FinishPurchase call to conclude it.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		void FinishPurchase();
		string ProductId { get; }
	}
}
