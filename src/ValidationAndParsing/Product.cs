/*
 * A catalog product with an optional cool-off period and its non-silver SKUs.
 */
using System;
using System.Collections.Generic;

namespace ValidationAndParsing {
    public class Product {
        public string Id;
        public string Type;
        public TimeSpan? CoolOff;
        public List<Sku> Skus;
    }
}
