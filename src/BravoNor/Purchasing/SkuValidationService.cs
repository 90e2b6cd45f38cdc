/*
 * Validates a SKU and reports whether it is valid, invalid or an error.
 */
using System;

namespace BravoNor.Purchasing
{
    public interface SkuValidationService
    {
        void ValidateSku (string sku, Action<SkuValidationServiceResults> onCompletion);
    }
}
