/*
 * The lookup form of the currency settings: per-currency overrides, a default used when a currency
 * has no override, and currency lists keyed by group id.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class CurrenciesConfig
    {
        public Dictionary<string, CurrencyConfig> overrides = new Dictionary<string, CurrencyConfig>();
        public CurrencyConfig defaults = new CurrencyConfig();
        public Dictionary<string, List<Currency>> groups = new Dictionary<string, List<Currency>>();
    }
}
