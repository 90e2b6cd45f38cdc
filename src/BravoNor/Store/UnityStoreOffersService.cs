/*
 * Loads store offers once and caches them in StoreOffersHolder. It fetches targeted offers,
 * converts them with StoreOfferGenerator and stores the result, then dispatches
 * OnOffersLoadedSignal and runs any queued one-shot actions. CancelTracker is non-null for as long
 * as a load runs, and it lets Invalidate cancel that load. LoadCompletedSignal fires when a load
 * ends, so a request made after an invalidation can wait for the old load to end and then start a
 * fresh one.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.Store
{
    public class UnityStoreOffersService : Invalidatable, StoreOffersService
    {
        private SimpleCancelTracker CancelTracker = null;

        /// <summary>
        /// Set by Invalidate and cleared only when a new load starts, so a caller can tell a stale
        /// in-flight load from a current one.
        /// </summary>
        private bool CurrentRequestInvalidated = false;
        /// <summary>
        /// One-shot callbacks waiting for the next successful load; they stay queued through failed
        /// loads.
        /// </summary>
        private readonly IList<Action<StoreOffers>> OffersAreLoadedActions = new List<Action<StoreOffers>>();

        /// <summary>
        /// Fired whenever a load ends, whether it succeeded, failed or was cancelled.
        /// </summary>
        private readonly Signal LoadCompletedSignal = new Signal();

        [Inject]
        public OnOffersLoadedSignal OnOffersLoadedSignal
        {
            private get;
            set;
        }

        [Inject]
        public OnOffersNotAvailableSignal OnOffersNotAvailableSignal
        {
            private get;
            set;
        }

        [Inject]
        public TargetedOffersService TargetedOffersService
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger Logger
        {
            private get;
            set;
        }

        [Inject]
        public StoreOffersHolder StoreOffersHolder
        {
            private get;
            set;
        }

        [Inject]
        public StoreOfferGenerator StoreOfferGenerator
        {
            private get;
            set;
        }

        public void LoadPersistentStoreOffersAsync()
        {
            StoreOffers storeOffers = StoreOffersHolder.GetStoreOffers();
            if (storeOffers != null)
            {
                // A cached result is delivered right away, and the loaded signal is dispatched
                // again on every such call.
                NotifyListenersOffersLoaded(storeOffers);
            }
            else if (CurrentRequestInvalidated && IsLoadingOffers())
            {
                // Invalidated while an old load still runs: this waits for that load to end and
                // then re-enters, which starts a fresh load because the holder is empty.
                LoadCompletedSignal.AddOnce(LoadPersistentStoreOffersAsync);
            }
            else
            {
                CurrentRequestInvalidated = false;
                // If a current load is already running, LoadOffers returns at once, and the caller
                // is served when that load notifies.
                LoadOffers();
            }
        }

        private bool IsLoadingOffers()
        {
            // A non-null tracker means a load is running; it is reset to null when the load
            // ends.
            return CancelTracker != null;
        }

        private bool IsCancelled()
        {
            // Reads the field at callback time; no second load can replace the tracker before this
            // one ends, because LoadOffers refuses to start while one is running.
            return CancelTracker != null && CancelTracker.IsCanceled;
        }

        private void LoadOffers()
        {
            if (IsLoadingOffers())
            {
                return;
            }

            CancelTracker = new SimpleCancelTracker();
            TargetedOffersService.GetOffers((success, targetedOffers) =>
            {
                bool completionDeferred = false;
                try
                {
                    if (IsCancelled())
                    {
                        return;
                    }

                    // A failed fetch dispatches the not-available signal and stores nothing, so
                    // the next call retries.
                    if (!success)
                    {
                        Logger.LogWarning("MTX", "[UnityStoreOffersService] TargetedOffersService.GetOffers failed");
                        OnOffersNotAvailableSignal.Dispatch();
                        return;
                    }

                    //Trigger the transformation of the List<Offer>, into a List<StoreOffer>
                    StoreOfferGenerator.GenerateFromTargetedOffers(targetedOffers, (generateSuccess, storeOffersAsDictionary) =>
                    {
                        try
                        {
                        if (IsCancelled())
                        {
                            return;
                        }

                        if (!generateSuccess)
                        {
                            Logger.LogWarning("MTX", "[UnityStoreOffersService] StoreOfferGenerator.GenerateFromTargetedOffers failed");
                            OnOffersNotAvailableSignal.Dispatch();
                            return;
                        }
                        
                        //At this point the offers are ready to be used by the UI.
                        StoreOffers newOffers = new StoreOffers()
                        {
                            OffersByPlacement = storeOffersAsDictionary
                        };
                        StoreOffersHolder.SetStoreOffers(newOffers);
                        NotifyListenersOffersLoaded(newOffers);
                        }
                        finally
                        {
                            HandleLoadOffersComplete();
                        }
                    });
                    // This load's tracker stays set until the conversion ends, so a later
                    // Invalidate cancels it. The generator's own tracker is not taken: a cancelled
                    // conversion never calls back, and its callback is what ends the load.
                    completionDeferred = true;
                }
                finally
                {
                    // Runs on every path, including early returns and exceptions, so waiting
                    // callers are always released; a started conversion releases them itself.
                    if (!completionDeferred)
                    {
                        HandleLoadOffersComplete();
                    }
                }
            });
        }

        private void HandleLoadOffersComplete()
        {
            // Clearing the tracker is what marks the load as finished for IsLoadingOffers.
            CancelTracker = null;
            LoadCompletedSignal.Dispatch();
        }

        private void NotifyListenersOffersLoaded(StoreOffers storeOffers)
        {
            // The signal fires first, then each queued action in the order it was added, and then
            // the queue is emptied so each action runs once.
            OnOffersLoadedSignal.Dispatch(storeOffers);
            for (var i = 0; i < OffersAreLoadedActions.Count; i++)
            {
                OffersAreLoadedActions[i].Invoke(storeOffers);
            }
            OffersAreLoadedActions.Clear();
        }

        public void WhenOffersAreAvailable(Action<StoreOffers> action)
        {
            // This never starts a load itself; a queued action waits for some other call to load
            // offers.
            StoreOffers storeOffers = StoreOffersHolder.GetStoreOffers();
            if (storeOffers != null)
            {
                action.Invoke(storeOffers);
            }
            else
            {
                OffersAreLoadedActions.Add(action);
            }
        }

        public void Invalidate()
        {
            // The flag and the cleared holder together make the next
            // LoadPersistentStoreOffersAsync fetch fresh offers instead of reusing stale ones.
            CurrentRequestInvalidated = true;
            if (CancelTracker != null)
            {
                CancelTracker.Cancel();
            }

            StoreOffersHolder.Invalidate();
        }
    }
}
