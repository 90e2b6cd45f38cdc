/*
 * Read-only lookups over a parsed store catalog: SKUs by platform identifier or id, and products.
 */
using System.Collections.Generic;

namespace ValidationAndParsing {
    public interface Catalog {
        Sku GetSkuFromPlatformIdentifier(string platformIdentifier);
        Sku GetSku(string skuId);
        IList<Product> GetProducts();
        Product GetProductById(string productId);
    }
}
