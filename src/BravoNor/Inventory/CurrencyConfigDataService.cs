/*
 * Reads the "currencies" JSON under DataAssets/Inventory/ through a JsonDataService reader and
 * caches the result on first use. A missing JSON file is rethrown as a general Exception that
 * names the path.
 */
using System;

namespace BravoNor.Inventory
{
    public class JsonCurrenciesConfigurationDataService : CurrenciesConfigurationDataService 
    {
        public const string CONFIG_ASSET_PATH = "DataAssets/Inventory/";
        public const string CONFIG_ASSET_NAME = "currencies";

        private CurrenciesConfig LoadedCurrenciesConfig;

        [Inject]
        public JsonCurrenciesConfigurationDataReaderService JsonCurrenciesConfigurationDataReaderService
        {
           private get;
           set;
        }

        /// <summary>
        /// Later calls return the cached object. A failed load leaves the cache null, so the next
        /// call tries to load again.
        /// </summary>
        public CurrenciesConfig GetCurrenciesConfiguration()
        {
            if (LoadedCurrenciesConfig == null)
            {
                try
                {
                    LoadedCurrenciesConfig = JsonCurrenciesConfigurationDataReaderService.GetData(CONFIG_ASSET_NAME);
                }
                catch (Game.MissingJsonException)
                {
                    throw new Exception("Can't load configuration at " + CONFIG_ASSET_PATH + CONFIG_ASSET_NAME);
                }
            }

            return LoadedCurrenciesConfig;
        }
    }

    public class JsonCurrenciesConfigurationDataReaderService : Game.JsonDataService<CurrenciesConfig>
    {
        /// <summary>
        /// Supplies the folder for the base reader; the asset name is passed separately to GetData.
        /// </summary>
        protected override string GetRelativePath()
        {
            return JsonCurrenciesConfigurationDataService.CONFIG_ASSET_PATH;
        }
    }
}
