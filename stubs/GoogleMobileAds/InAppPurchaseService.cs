// Stand-in for the Google Mobile Ads in-app purchase (billing) service (not its code): a purchase
// of a SKU for an IInAppPurchaseHandler is logged and answered unpaid, i.e. the handler's
// OnInAppPurchaseFinished is not called. Only a test's own setting of TestAnswersPaid makes it
// answer paid; then the handler gets an InAppPurchaseResult for the SKU.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class InAppPurchaseService
	{
		/// <summary> Test hook: set only by a test (never by the game, the host or a setting). </summary>
		public static bool TestAnswersPaid { get; set; }

		public static void Purchase(string sku, IInAppPurchaseHandler handler)
		{
			if (!TestAnswersPaid)
			{
				Debug.Log(":: InAppPurchaseService :: Purchase :: " + sku + " not paid.");
				return;
			}

			Debug.Log(":: InAppPurchaseService :: Purchase :: " + sku + " paid.");
			handler.OnInAppPurchaseFinished(new InAppPurchaseResult(sku));
		}
	}

	public class InAppPurchaseResult : IInAppPurchaseResult
	{
		public InAppPurchaseResult(string productId)
		{
			ProductId = productId;
		}

		public string ProductId { get; private set; }

		public bool IsFinished { get; private set; }

		public void FinishPurchase()
		{
			IsFinished = true;
			Debug.Log(":: InAppPurchaseService :: FinishPurchase :: " + ProductId);
		}
	}
}
