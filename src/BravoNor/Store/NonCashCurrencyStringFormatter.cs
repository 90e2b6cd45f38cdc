/*
 * Formats non-cash prices as TextMesh Pro strings, with an inline sprite tag before the number
 * that StringFormatter renders. PriceForSku accepts only gem SKUs; a null SKU or any other
 * currency throws ArgumentException. A gem price of zero becomes the localized free text.
 */
using System;
using BravoNor.Utilities;
using ValidationAndParsing;

namespace BravoNor.Store
{
    public class Currencies
    {
        public const string CURRENCY_CASH = "cash";
        public const string CURRENCY_GEMS = "gems";
    }

    public class NonCashCurrencyStringFormatter
    {
        [Inject] public StringFormatter StringFormatter { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        private const string GEMS_COST_FORMAT = "<sprite=0> {0}";
        private const string SPARKS_COST_FORMAT = "<sprite=123> {0}{1}";
        public const string STORE_OFFER_FREE_LOC_KEY = "STORE_OFFER_FREE";

        public string PriceForSku(Sku sku)
        {
            if (sku == null)
            {
                throw new ArgumentException("Null sku");
            }

            switch (sku.Currency)
            {
                // This literal equals Currencies.CURRENCY_GEMS.
                case "gems":
                    return GemsPriceForSku(sku);
                default:
                    throw new ArgumentException($"Unhandled currency type:'{sku.Currency}' for sku:'{sku.Id}'");
            }
        }

        private string GemsPriceForSku(Sku sku)
        {
            return FormattedGemsPrice(sku.Cost);
        }

        public string FormattedGemsPrice(int costInGems)
        {
            // Example: 0 gives the STORE_OFFER_FREE translation, and 250 gives "<sprite=0> "
            // followed by StringFormatter's rendering of 250.
            return costInGems == 0 ? LocalizationMapper.TranslateString(STORE_OFFER_FREE_LOC_KEY) : string.Format(GEMS_COST_FORMAT, StringFormatter.FormatAsStoreNumber(costInGems));
        }

        public string FormattedSparkCost(int costInSparks, bool alwaysShowSign)
        {
            // A "+" is added only when requested and the cost is positive. Zero and negative costs
            // get no sign from this method.
            string sign = string.Empty;
            if (alwaysShowSign && costInSparks > 0)
            {
                sign = "+";
            }

            return string.Format(SPARKS_COST_FORMAT, sign, StringFormatter.FormatAsStoreNumber(costInSparks));
        }
    }
}
