/*
 * Coordinates MTX catalog refreshes so that concurrent callers share one refresh and recent
 * results are reused. Initialize must run first: it sets the refresh interval and subscribes to
 * the refresh-finished notification. A catalog request queues its callback. If a refresh is in
 * flight the callback waits; if the last refresh succeeded within the interval it is answered at
 * once; otherwise a refresh starts. When the notification arrives, its time and outcome are
 * recorded, and every queued callback receives that outcome plus, on success, the wrapper's
 * current items.
 */
using CLogChannels = BravoNor.Engine.LogChannels;
using TimeProvider = BravoNor.Common.TimeProvider;
using System;
using System.Collections.Generic;
using LanroNix.Utilities;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;

namespace BravoNor.Purchasing
{
    public class NimbleCatalogProviderImpl : NimbleCatalogProvider
    {
        [Inject]
        public NimbleNotificationListener NimbleNotificationListener { private get; set; }
        [Inject]
        public HeroesNimbleMtxWrapper HeroesNimbleMtxWrapper { private get; set; }
        [Inject]
        public TimeProvider TimeProvider { private get; set; }
        [Inject]
        public ChannelLogger Logger { private get; set; }

        /// <summary>
        /// Seconds, compared against real time since startup.
        /// </summary>
        private float ConfiguredTimeBetweenRefreshes;
        /// <summary>
        /// Real time since startup when the last finished notification arrived, whatever its
        /// result.
        /// </summary>
        private float LastRefreshTime;
        /// <summary>
        /// Set when a refresh is requested and cleared only by the finished notification. Until
        /// that notification arrives, every request just queues.
        /// </summary>
        private bool RefreshInFlight;
        /// <summary>
        /// Starts false, so the first request always triggers a refresh, as does any request after
        /// a failed one.
        /// </summary>
        private bool LastRefreshResult;
        /// <summary>
        /// Callbacks waiting for the next notify round; each is called once and then removed.
        /// </summary>
        private readonly List<Action<bool, NimbleBridge_MTXCatalogItem[]>> RefreshListeners = new List<Action<bool, NimbleBridge_MTXCatalogItem[]>>();

        public void Initialize(float timeBetweenRefreshes)
        {
            ConfiguredTimeBetweenRefreshes = timeBetweenRefreshes;
            // This subscription is the only thing that clears RefreshInFlight and flushes queued
            // callbacks.
            NimbleNotificationListener.RegisterListener("nimble.notification.mtx.refreshcatalogfinished", OnMtxNotification);
        }

        public void GetNimbleCatalog(Action<bool, NimbleBridge_MTXCatalogItem[]> onCompletion)
        {
            // Queued before the checks so every path ends with this callback being invoked through
            // NotifyAndClearRefreshListeners, either now or when the pending notification arrives.
            RefreshListeners.Add(onCompletion);

            if (RefreshInFlight)
            {
                return;
            }

            if (!CatalogNeedsRefresh())
            {
                NotifyAndClearRefreshListeners();
                return;
            }

            RefreshCatalog();
        }

        /// <summary>
        /// Public entry that ignores the interval. Its completion still flushes any callbacks
        /// queued in the meantime.
        /// </summary>
        public void RefreshCatalog()
        {
            if (RefreshInFlight)
            {
                return;
            }

            RefreshInFlight = true;
            HeroesNimbleMtxWrapper.RefreshAvailableCatalogItems();
        }

        private bool CatalogNeedsRefresh()
        {
            if (!LastRefreshResult)
            {
                return true;
            }

            // With a 300-second interval and a refresh at 100 s, a request at 350 s reuses the
            // cache and one at 401 s refreshes. At exactly 400 s the strict comparison still
            // reuses it.
            if (TimeProvider.GetRealTimeSinceStartup() - LastRefreshTime > ConfiguredTimeBetweenRefreshes)
            {
                return true;
            }

            return false;
        }

        private void OnMtxNotification(Dictionary<string, object> userData)
        {
            LastRefreshTime = TimeProvider.GetRealTimeSinceStartup();
            RefreshInFlight = false;

            if (userData != null)
            {
                // Only the string "1" counts as success. Any other value, including a non-string
                // one that the cast turns into null, marks the refresh failed.
                String result = userData["result"] as String;

                if (result != "1")
                {
                    LastRefreshResult = false;
                }
                else
                {
                    LastRefreshResult = true;
                }
            }
            else
            {
                LastRefreshResult = false;
            }
            NotifyAndClearRefreshListeners();
        }

        private void NotifyAndClearRefreshListeners()
        {
            // After a failure, listeners get null rather than any earlier catalog.
            var catalogItems = LastRefreshResult ? HeroesNimbleMtxWrapper.GetAvailableCatalogItems() : null;
            // Copied and cleared before invoking, so a listener that calls GetNimbleCatalog again
            // is queued for a later round instead of changing the list while it is being
            // enumerated.
            var listenersCopy = new List<Action<bool, NimbleBridge_MTXCatalogItem[]>>();
            listenersCopy.AddRange(RefreshListeners);
            RefreshListeners.Clear();
            foreach(var listener in listenersCopy)
            {
                listener(LastRefreshResult, catalogItems);
            }
        }

        /// <summary>
        /// Logs every item in the wrapper's current catalog with a 1-based index, regardless of
        /// refresh state or result.
        /// </summary>
        public void DebugLogCatalog()
        {
            NimbleBridge_MTXCatalogItem[] retrievedItems = HeroesNimbleMtxWrapper.GetAvailableCatalogItems();
            Logger.LogDebug(CLogChannels.MTX, "[NimbleMTX] Found " + retrievedItems.Length + " item(s) in catalog");
            int itemCount = 1;
            foreach (var item in retrievedItems)
            {
                Logger.LogDebug(CLogChannels.MTX, "[NimbleMTX] Item #" + itemCount +
                    "\n  - Sku: " + item.GetSku() +
                    "\n  - Title: " + item.GetTitle() +
                    "\n  - Description: " + item.GetDescription() +
                    "\n  - Item Type: " + item.GetItemType() +
                    "\n  - Price (Decimal): " + item.GetPriceDecimal() +
                    "\n  - Price (Currency and Format): " + item.GetPriceWithCurrencyAndFormat() +
                    "\n  - Additional Info: " + item.GetAdditionalInfo() +
                    "\n  - Metadata URL: " + item.GetMetaDataUrl());
                itemCount++;
            }
        }
    }
}
