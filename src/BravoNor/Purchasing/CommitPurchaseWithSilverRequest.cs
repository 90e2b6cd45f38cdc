/*
 * Request that carries the SKU id for a purchase committed with silver.
 */
namespace BravoNor.Purchasing
{
	public struct CommitPurchaseWithSilverRequest
	{
        public string SkuId;
	}
}
