/*
 * Keeps the locally stored currency in step with the store after catalog refreshes. Initialize
 * registers a handler for the Nimble catalog-refresh-finished notification. Each notification is
 * checked for a userData dictionary with a "result" entry equal to the string "1". Only then is
 * the cached local currency overwritten with the store provider's current currency; every other
 * case logs a warning and the unchanged cached value.
 */
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;

namespace BravoNor.Purchasing
{
    public class LocalDataLocalCurrencyUpdater
    {
        [Inject]
        public NimbleNotificationListener NimbleNotificationListener { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public StoreCurrencyProvider StoreCurrencyProvider { private get; set; }

        /// <summary>
        /// Nothing is updated until this has been called, since the handler is only attached here.
        /// </summary>
        public void Initialize()
        {
            NimbleNotificationListener.RegisterListener("nimble.notification.mtx.refreshcatalogfinished", OnCatalogRefreshed);
        }

        private void OnCatalogRefreshed(Dictionary<string, object> userData)
        {
            ChannelLogger.LogDebug("MTX", "Catalog has been refreshed. Checking for store currency update.");

            if (userData == null)
            {
                ChannelLogger.LogWarning("MTX", "No catalog refresh userData to get currency from.");

                DebugLogCurrentCurrency();
                return;
            }

            if (!userData.ContainsKey("result"))
            {
                ChannelLogger.LogWarning("MTX", "Catalog refresh userData does not contain result.");

                DebugLogCurrentCurrency();
                return;
            }

            // The as-cast yields null for a non-string value such as a boxed int 1, so that value
            // fails the comparison below and counts as not successful.
            var refreshResult = userData["result"] as string;
            const string successResult = "1";
            if (refreshResult != successResult)
            {
                ChannelLogger.LogWarning("MTX", $"Catalog refresh userData result was not success: {refreshResult}.");

                DebugLogCurrentCurrency();
                return;
            }

            // The old value is read only for the log line; the store value is written even when it
            // is equal or empty.
            var currentCurrency = LocalDataProvider.GetLocalData().LocalCurrency;
            var storeCurrency = StoreCurrencyProvider.GetCurrency();
            ChannelLogger.LogDebug("MTX", $"Updating cached local currency from '{currentCurrency}' to '{storeCurrency}'.");

            LocalDataProvider.GetLocalData().LocalCurrency = storeCurrency;
        }

        private void DebugLogCurrentCurrency()
        {
            ChannelLogger.LogDebug("MTX", $"Cached currency value is: {LocalDataProvider.GetLocalData().LocalCurrency}");
        }
    }
}
