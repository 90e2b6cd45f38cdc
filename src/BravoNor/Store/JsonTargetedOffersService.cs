/*
 * Fetches targeted store offers, grouped by tab name, from two string datasources and caches the
 * combined result until Invalidate is called. GetOffers returns the cache when there is one and
 * refuses when the all-offers toggle is off. Otherwise it builds a one-shot OffersLoader that asks
 * for the persistent store JSON and, unless the featured toggle is off, the featured JSON at the
 * same time. The loader fills one dictionary from both responses and reports once the second of
 * them has arrived. An invalidation counter is read when a load starts and compared when it ends,
 * which keeps results of loads overtaken by Invalidate out of the cache.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Inventory;

namespace BravoNor.Store
{
    public class JsonTargetedOffersService : Invalidatable, TargetedOffersService
    {
        [Inject(JsonTargetedOffersServiceNamedInjection.PersistentStoreDatasource)]
        public AsyncStringGetter PersistentStoreDatasource { private get; set; }

        [Inject(JsonTargetedOffersServiceNamedInjection.FeaturedOffersDatasource)]
        public AsyncStringGetter FeaturedOffersDatasource { private get; set; }

        [Inject] public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        [Inject] public ChannelLogger Logger { private get; set; }
        [Inject] public JsonWrapper JsonWrapper { private get; set; }
        [Inject] public OfferParser OfferParser { private get; set; }
        [Inject] public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Cached map from tab name to offers. Null means nothing is cached: before the first load,
        /// after Invalidate, or after a failed load, since failures hand back null.
        /// </summary>
        private IDictionary<string, IList<Offer>> Offers;
        private bool CurrentRequestInvalidated;
        /// <summary>
        /// Each Invalidate adds one, and the counter is only compared for equality, so its absolute
        /// value carries no meaning.
        /// </summary>
        private int InvalidationCount;

        public void GetOffers(Action<bool, IDictionary<string, IList<Offer>>> onCompletion)
        {
            // A new request clears the flag. A load that was under way when Invalidate was called
            // still does not cache its result, because the invalidation count has changed.
            CurrentRequestInvalidated = false;

            // A cached map is returned as success without checking either toggle again.
            if (Offers != null)
            {
                onCompletion(true, Offers);
                return;
            }

            // With the all-offers toggle off, the caller gets failure and null, and no datasource
            // is contacted.
            if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.AllStoreOffers))
            {
                Logger.LogWarning("OFFERS", "Draper store is disabled");
                onCompletion(false, null);
                return;
            }

            LoadOffers(onCompletion);
        }

        /// <summary>
        /// Clears the cache and marks any load in progress, so that load still reports its result
        /// to its caller but does not store it.
        /// </summary>
        public void Invalidate()
        {
            CurrentRequestInvalidated = true;
            InvalidationCount++;
            Offers = null;
        }

        private void LoadOffers(Action<bool, IDictionary<string, IList<Offer>>> onLoaded)
        {
            // Offers are parsed against the player's install date, so without a local inventory
            // the load fails at once. Offers is null here because the only caller gets this far
            // only after finding the cache empty.
            if (!PlayerInventoryHolder.HasLocalPlayerInventory())
            {
                Logger.LogError("OFFERS", "Could not get player's install date");
                onLoaded(false, Offers);
                return;
            }

            var installDate = PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime();
            // Snapshot for the completion lambda. For example, if it is captured as 4 and an
            // Invalidate during the fetch makes the count 5, the result is not cached.
            var invalidationCountAtStart = InvalidationCount;

            var loaderOnLoaded = new Action<bool, IDictionary<string, IList<Offer>>>((isSuccess, offers) =>
            {
                // Either way the caller receives the loaded map. Resetting the flag lets the next
                // load cache its result normally.
                if (CurrentRequestInvalidated || InvalidationCount != invalidationCountAtStart)
                {
                    Offers = null;
                    CurrentRequestInvalidated = false;
                }
                else
                {
                    Offers = offers;
                }
                onLoaded(isSuccess, offers);
            });

            var safeOfferParser = this.OfferParser;

            // The fifth argument is false when the featured toggle is on, so the loader waits for
            // both datasources. When it is true, the featured half counts as already done and the
            // persistent store response alone completes the load.
            new OffersLoader(installDate, loaderOnLoaded, PersistentStoreDatasource, 
                FeaturedOffersDatasource, !ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.FeaturedStoreOffers),
                Logger, JsonWrapper, safeOfferParser).Load();
        }

        /// <summary>
        /// One instance per load. Each callback marks its own half complete, and whichever of the
        /// two finishes second sends the result, in either order of arrival.
        /// </summary>
        private class OffersLoader
        {
            private readonly DateTime InstallDate;
            private readonly Action<bool, IDictionary<string, IList<Offer>>> OnCompletion;
            private readonly AsyncStringGetter PersistentStoreDatasource;
            private readonly AsyncStringGetter FeaturedOffersDatasource;
            private readonly ChannelLogger Logger;
            private readonly JsonWrapper JsonWrapper;
            private readonly OfferParser OfferParser;
            /// <summary>
            /// Both responses are written into this one dictionary. On success this same instance
            /// is handed to the service and becomes its cache.
            /// </summary>
            private readonly IDictionary<string, IList<Offer>> AllTabOffersWhileLoading = new Dictionary<string, IList<Offer>>(3);

            private bool PersistentStoreLoadingComplete;
            private bool FeaturedOffersLoadingComplete;
            /// <summary>
            /// Set only when the persistent store half fails. The featured callback uses it to
            /// report failure if it arrives second.
            /// </summary>
            private bool LoadingFailed;

            public OffersLoader(DateTime installDate, Action<bool, IDictionary<string, IList<Offer>>> onCompletion, AsyncStringGetter persistentStoreDatasource,
                                AsyncStringGetter featuredOffersDatasource, bool isFeaturedOffersDisabled, ChannelLogger logger,
                                JsonWrapper jsonWrapper, OfferParser offerParser)
            {
                InstallDate = installDate;
                OnCompletion = onCompletion;
                PersistentStoreDatasource = persistentStoreDatasource;
                FeaturedOffersDatasource = featuredOffersDatasource;
                FeaturedOffersLoadingComplete = isFeaturedOffersDisabled;
                Logger = logger;
                JsonWrapper = jsonWrapper;
                OfferParser = offerParser;
            }

            public void Load()
            {
                // Both requests are issued before either reply is handled, so the callbacks may
                // run in either order.
                PersistentStoreDatasource.GetString(PersistentStoreCallback);

                if (!FeaturedOffersLoadingComplete)
                {
                    FeaturedOffersDatasource.GetString(FeaturedOffersCallback);
                }
                else
                {
                    Logger.LogWarning("OFFERS", "Draper featured offers is disabled");
                }
            }

            private void PersistentStoreCallback(bool isSuccess, string json)
            {
                if (isSuccess)
                {
                    try
                    {
                        ProcessPersistentStoreJson(json);
                    }
                    catch (Exception)
                    {
                        Logger.LogError("OFFERS", "ParsePersistentStore of targetedOffers failed");
                        LoadingFailed = true;

                        // If the featured half is already done or disabled, this failure is the
                        // last event and must report here. Otherwise FeaturedOffersCallback
                        // reports it later through LoadingFailed.
                        if (FeaturedOffersLoadingComplete)
                        {
                            OnCompletion(false, null);
                        }
                    }
                }
                else
                {
                    Logger.LogWarning("OFFERS", "Could not get persistentStore from datasource");
                    LoadingFailed = true;

                    if (FeaturedOffersLoadingComplete)
                    {
                        OnCompletion(false, null);
                    }
                }
            }

            private void ProcessPersistentStoreJson(string json)
            {
                // The top level must be an object mapping group names to arrays, or this throws. A
                // non-array value makes the cast throw, and a group name already in the dictionary
                // makes Add throw. The callback treats all of these as a persistent store failure.
                var offersDictRaw = JsonWrapper.Deserialize(json) as Dictionary<string, object>;
                if (offersDictRaw == null)
                {
                    throw new TargetedOffersServiceException("Could not parse json");
                }

                foreach (var kv in offersDictRaw)
                {
                    var groupName = kv.Key;
                    var offersForGroupJson = (IList<object>) kv.Value;

                    var offersForGroup = OfferParser.ParseOffersForGroup(offersForGroupJson, InstallDate);
                    AllTabOffersWhileLoading.Add(groupName, offersForGroup);
                }

                // Set only after every group has parsed, so a partial parse never counts as
                // complete.
                PersistentStoreLoadingComplete = true;

                if (FeaturedOffersLoadingComplete)
                {
                    OnCompletion(true, AllTabOffersWhileLoading);
                }
            }

            private void FeaturedOffersCallback(bool isSuccess, string json)
            {
                if (isSuccess)
                {
                    try
                    {
                        ProcessFeaturedOffersJson(json);
                    }
                    catch (Exception e)
                    {
                        Logger.LogError("OFFERS", $"ProcessFeaturedOffersJson failed: {e}");
                    }
                }
                else
                {
                    Logger.LogWarning("OFFERS", "Could not get featuredOffers from datasource");
                }

                // A featured failure is only logged: the half is still marked complete, and the
                // result then holds just the persistent store groups.
                FeaturedOffersLoadingComplete = true;

                // Reports only when this is the second half to finish. If the persistent store is
                // still pending and has not failed, its own callback reports later.
                if (PersistentStoreLoadingComplete)
                {
                    OnCompletion(true, AllTabOffersWhileLoading);
                }
                else if (LoadingFailed)
                {
                    OnCompletion(false, null);
                }
            }

            private void ProcessFeaturedOffersJson(string json)
            {
                // Assumes featured offers will only return a single tab ("featured").
                var offersListRaw = JsonWrapper.Deserialize(json) as IList<object>;
                // A response that is not an array throws here. The callback logs it and the load
                // goes on without a featured tab.
                if (offersListRaw == null)
                {
                    throw new TargetedOffersServiceException("Could not parse json");
                }

                var offersForGroup = OfferParser.ParseOffersForGroup(offersListRaw, InstallDate);
                AllTabOffersWhileLoading.Add("featured", offersForGroup);
            }
        }
    }
}
