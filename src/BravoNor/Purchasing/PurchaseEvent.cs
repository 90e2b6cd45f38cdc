/*
 * Events of the purchase flow: requests, service outcomes and the kind of purchase.
 */
namespace BravoNor.Purchasing
{
	public enum PurchaseEvent
	{
		PurchaseRequested,
		FulfillmentRequested,
		ServiceFailure,
		ServiceSuccess,
		IsPlatformPurchase,
		IsPurchaseWithGems
	}
}
