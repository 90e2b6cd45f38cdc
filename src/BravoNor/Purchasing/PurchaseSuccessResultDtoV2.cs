/*
 * The success payload of the purchase commit endpoints: a fulfillment result code and the updated
 * purchase history summary, formatted by ToString for logs.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Purchasing
{
	public class PurchaseSuccessResultDtoV2
	{
		public PurchaseFulfillmentServiceResults SuccessCode;

		public PurchaseHistorySummary PurchaseHistorySummary;

		public override string ToString()
		{
			return string.Format("SuccessCode: '{0}', PurchaseHistorySummary: {1}", SuccessCode, PurchaseHistorySummary);
		}
	}
}
