/*
 * Holds the current StoreOffers and schedules its own refresh. Each call to SetStoreOffers cancels
 * any pending timer coroutine and starts a new one aimed at the sooner of two times: the
 * configured maximum cache time, or the earliest bannered offer expiration. When the timer fires,
 * it dispatches a forced cache invalidation followed by a request for fresh store content.
 * Invalidate only clears the cached value and leaves any scheduled timer running.
 */
using System;
using System.Collections;
using BravoNor.Common;
using UnityEngine;
using BravoNor.Multiplayer.Networking;
using strange.extensions.signal.impl;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;
using BravoNor.Engine;

namespace BravoNor.Store
{
	public class StoreOffersHolder : Invalidatable
	{
		/// <summary>
		/// The value is read in minutes, and a value below 1 disables the time cap.
		/// </summary>
		public const string MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES_GATS_KEY = "MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES";
		private const int DEFAULT_CACHE_TIME_IN_MINUTES = 20;

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public ForceStoreCacheInvalidationSignal ForceStoreCacheInvalidationSignal { private get; set; }

		[Inject]
		public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		private StoreOffers StoreOffers;

		protected DateTime? NextCacheInvalidation;
		protected IEnumerator ScheduledCacheInvalidation;

		public void SetStoreOffers(StoreOffers storeOffers)
		{
			StoreOffers = storeOffers;
			UpdateExpirationTimer ();
		}

		public virtual StoreOffers GetStoreOffers()
		{
			return StoreOffers;
		}

		public void Invalidate()
		{
			StoreOffers = null;
		}

		private void UpdateExpirationTimer ()
		{
			CancelAnyScheduledCacheInvalidation ();
			ScheduleNextExpiration ();
		}

		private void CancelAnyScheduledCacheInvalidation ()
		{
			if (ScheduledCacheInvalidation == null)
			{
				return;
			}
			
			ChannelLogger.LogDebug ("MTX", "Cancelling scheduled invalidation");

			RoutineRunner.StopCoroutine (ScheduledCacheInvalidation);
		}

		private void ScheduleNextExpiration ()
		{
			NextCacheInvalidation = CalculateNextCacheExpiration ();
			ChannelLogger.LogDebug ("MTX", string.Format ("Next store offers invalidation:{0}", NextCacheInvalidation));

			if (!NextCacheInvalidation.HasValue)
			{
				return;
			}
			
			ScheduledCacheInvalidation = InvalidateWhenCacheExpires ();
			RoutineRunner.StartCoroutine (ScheduledCacheInvalidation);
		}

		private DateTime? CalculateNextCacheExpiration ()
		{
			int maxCacheTimeInMinutes = GatsClient.GetIntegerProperty(MAX_STORE_OFFERS_CACHE_TIME_IN_MINUTES_GATS_KEY, DEFAULT_CACHE_TIME_IN_MINUTES);
			DateTime? maxCacheExpiration = maxCacheTimeInMinutes < 1 ? null : (DateTime?) DateTimeFactory.UtcNow().AddMinutes(maxCacheTimeInMinutes);
			// StoreOffers is dereferenced here without a check, so SetStoreOffers needs a non-null
			// value.
			DateTime? nextOfferExpiration = StoreOffers.GetSoonestExpirationWithBanner ();

			ChannelLogger.LogDebug ("MTX", string.Format ("Calculating store offers invalidation. nextOfferExpiration: {0}, maxCacheExpiration: {1}", nextOfferExpiration, maxCacheExpiration));

			// With neither an offer expiry nor a cap there is no timer. Otherwise a missing offer
			// expiry is replaced by the cap, so the comparison below always has two values.
			if (!nextOfferExpiration.HasValue && !maxCacheExpiration.HasValue)
			{
				return null;
			}
			else
			{
				nextOfferExpiration = nextOfferExpiration.HasValue ? nextOfferExpiration : maxCacheExpiration;
			}

			if(!maxCacheExpiration.HasValue)
			{
				return nextOfferExpiration;
			}

			// Returns the earlier time. With a 20-minute cap set at 12:00 (12:20) and an offer
			// expiring at 12:05, this returns 12:05. With no expiring offer it returns 12:20, and
			// with the cap disabled it returns the offer's expiry.
			return DateTime.Compare (maxCacheExpiration.Value, nextOfferExpiration.Value) < 0 ? maxCacheExpiration : nextOfferExpiration.Value;
		}

		private IEnumerator InvalidateWhenCacheExpires ()
		{
			if (!NextCacheInvalidation.HasValue)
			{
				ChannelLogger.LogWarning ("MTX", "Next cache invalidation has no value in invalidation coroutine");
				yield break;
			}

			// The delay is measured against DateTime.UtcNow rather than DateTimeFactory, and
			// WaitForSeconds counts scaled game time.
			yield return new WaitForSeconds ((float)(NextCacheInvalidation.Value.Subtract (DateTime.UtcNow).TotalSeconds));

			ChannelLogger.LogDebug ("MTX", "Invalidating store offers cache");
			// The cache is cleared before new content is requested, so if listeners act
			// synchronously the request runs against an empty cache.
			ForceStoreCacheInvalidationSignal.Dispatch ();

			ChannelLogger.LogDebug ("MTX", "Requesting store offers");
			RequestStoreContentSignal.Dispatch ();
		}
	}
}
