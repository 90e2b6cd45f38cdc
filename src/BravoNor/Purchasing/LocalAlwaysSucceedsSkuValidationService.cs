/*
 * A validation stub that reports every SKU as Valid synchronously, before ValidateSku returns.
 */
using System;

namespace BravoNor.Purchasing
{
	public class LocalAlwaysSucceedsSkuValidationService : SkuValidationService
	{
		public void ValidateSku(string sku, Action<SkuValidationServiceResults> onCompletion)
		{
			onCompletion(SkuValidationServiceResults.Valid);
		}
	}
}
