/*
 * Finds a local currency code by walking the MTX catalog items in order and parsing each item's
 * additional info as JSON. The first item whose parsed object holds a non-empty localCurrency
 * value decides the result. Items with empty info, or info that fails to parse or isn't a JSON
 * object, are skipped; the last two cases are logged as warnings. If no item qualifies, including
 * an empty catalog, null is returned.
 */
using CLogChannels = BravoNor.Engine.LogChannels;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class NimbleCatalogCurrencyProvider : StoreCurrencyProvider
    {
        [Inject]
        public HeroesNimbleMtxWrapper HeroesNimbleMtxWrapper { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public string GetCurrency()
        {
            NimbleBridge_MTXCatalogItem[] catalogItems = HeroesNimbleMtxWrapper.GetAvailableCatalogItems();

            foreach(NimbleBridge_MTXCatalogItem catalogItem in catalogItems)
            {
                string additionalInfo = catalogItem.GetAdditionalInfo();

                if (string.IsNullOrEmpty(additionalInfo))
                {
                    continue;
                }

                bool parsingSucceeded = false;
                // The "as" cast turns a JSON array or scalar into null, which the next check
                // treats as a failure.
                var additionalInfoTable = JSON.JsonDecode(additionalInfo, out parsingSucceeded) as System.Collections.Hashtable;

                if (!parsingSucceeded || additionalInfoTable == null)
                {
                    ChannelLogger.LogWarning(CLogChannels.MTX, string.Format("Could not get additional info from: '{0}', parsedSuccessfully: '{1}', additionalInfoTable: '{2}'", catalogItem.GetSku(), parsingSucceeded, additionalInfoTable));
                    continue;
                }

                // An item without the key, or with an empty value (which is still logged), lets
                // the scan move on to the next item.
                if(additionalInfoTable.ContainsKey("localCurrency"))
                {
                    string localCurrency = additionalInfoTable["localCurrency"].ToString();
                    ChannelLogger.LogDebug(CLogChannels.MTX, string.Format("Sku: '{0}' currency: '{1}'", catalogItem.GetSku(), localCurrency));
                    if (!string.IsNullOrEmpty(localCurrency))
                    {
                        return localCurrency;
                    }
                }
            }

            return null;
        }
    }
}
