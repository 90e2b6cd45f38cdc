/*
 * Tracks how many scheduled-event boosts the player holds and when they last recharged. The
 * maximum count and recharge interval come from GATS properties, and the count and last-recharge
 * time come from local data. All are loaded lazily on first access and kept for the provider's
 * lifetime. Consuming, adding, charging and topping off change the in-memory values and then write
 * the count and recharge time back through Persist. AddBoosts and TopOff also raise
 * ScheduledEventBoostsUpdatedSignal when the count actually changes.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using strange.extensions.signal.impl;
using UnityEngine.Serialization;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventBoostProvider
	{
		public const string EVENT_BOOST_RECHARGE_KEY = "eventsBoostRecharge";
		/// <summary>
		/// Hours per recharged boost, passed as the fallback when the GATS property is absent.
		/// </summary>
		public const float EVENT_BOOST_RECHARGE_DEFAULT = 3;
		
		public const string EVENT_BOOST_MAX_KEY = "eventsBoostMax";
		/// <summary>
		/// Boost cap, passed as the fallback when the GATS property is absent.
		/// </summary>
		public const int EVENT_BOOST_MAX_DEFAULT = 5;

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }
		[Inject]
		public GatsClientInterface GatsClient { private get; set; }
		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }
		[Inject]
		public DateTimeFactory DateTimeFactory { private get; set; }
		[Inject]
		public ScheduledEventBoostsUpdatedSignal ScheduledEventBoostsUpdatedSignal { private get; set; }

		private class BoostChargeData
		{
			public int CurrentBoostCount;
			public readonly int MaxBoostCount;
			public readonly float RechargeHours;
			public DateTime LastRecharge;

			public BoostChargeData(LocalDataProvider dataProvider, GatsClientInterface gats)
			{
				LastRecharge = dataProvider.GetLocalData().LastScheduledEventBoostCharge;
				
				RechargeHours = gats.GetFloatProperty(EVENT_BOOST_RECHARGE_KEY, EVENT_BOOST_RECHARGE_DEFAULT);
				MaxBoostCount = gats.GetIntegerProperty(EVENT_BOOST_MAX_KEY, EVENT_BOOST_MAX_DEFAULT);
				CurrentBoostCount = dataProvider.GetLocalData().ScheduledEventBoostCount;
				if (CurrentBoostCount < 0) // saved value will be negative if this is first time loading user data
				{
					CurrentBoostCount = MaxBoostCount;
				}
			}
		}

		private BoostChargeData DataField;

		/// <summary>
		/// Built on first read, so GATS and local data are queried once per provider instance.
		/// </summary>
		private BoostChargeData Data
		{
			get
			{
				if (DataField == null)
				{
					DataField = new BoostChargeData(LocalDataProvider, GatsClient);
				}
				return DataField;
			}
		}

		public int CurrentBoostCount { get { return Data.CurrentBoostCount; } }
		public int MaxBoostCount { get { return Data.MaxBoostCount; } }
		public float RechargeHours { get { return Data.RechargeHours; } }
		public DateTime LastRecharge { get { return Data.LastRecharge; } }

		private bool IsBoostsFull()
		{
			return CurrentBoostCount == MaxBoostCount;
		}
		
		public virtual int AvailableSpace()
		{
			return MaxBoostCount - CurrentBoostCount;
		}

		public virtual bool HasBoostAvailable()
		{
			return CurrentBoostCount > 0;
		}

		public virtual void ConsumeBoost()
		{
			if (CurrentBoostCount <= 0)
			{
				ChannelLogger.LogError("SCHEDULED_EVENTS", 
								   $"Trying to consume a boost when balance is {CurrentBoostCount}");
				return;
			}
			
			// Starting from full, the recharge clock begins at the moment of the first consumption
			// rather than at an older stored time.
			if (IsBoostsFull())
			{
				Data.LastRecharge = DateTimeFactory.UtcNow();
			}
			
			Data.CurrentBoostCount--;
			Persist();
		}
		
		public void AddBoosts(int count)
		{
			if (count > AvailableSpace())
			{
				ChannelLogger.LogWarning("SCHEDULED_EVENTS",
										  $"Trying to add {count} boosts when only {AvailableSpace()} open spots");
			}
			// Clamped to free space. With max 5 and current 3, adding 4 logs the warning and adds
			// 2. With no free space, nothing is persisted and no signal fires.
			var countToAdd = Math.Min(AvailableSpace(), count);
			if (countToAdd == 0)
			{
				return;
			}
			Data.CurrentBoostCount += countToAdd;
			Persist();
			
			ScheduledEventBoostsUpdatedSignal.Dispatch();
		}

		public virtual void ChargeBoostsIfAppropriate()
		{
			if (IsBoostsFull())
			{
				return;
			}
			// Charges are whole multiples of RechargeHours. With 3 hours and 7.5 elapsed,
			// chargesAwarded is 2.5, 2 boosts are added, and LastRecharge resets to now, dropping
			// the remaining 1.5 hours.
			var timeSinceLastCharge = DateTimeFactory.UtcNow() - LastRecharge;
			var hoursSinceLastCharge = timeSinceLastCharge.TotalHours;
			var chargesAwarded = hoursSinceLastCharge/RechargeHours;

			if (chargesAwarded < 1)
			{
				return;
			}

			// Set before AddBoosts, so the Persist inside AddBoosts also writes the new recharge
			// time.
			Data.LastRecharge = DateTimeFactory.UtcNow();
			AddBoosts((int)chargesAwarded);
		}
		
		public virtual DateTime GetNextRefreshTimeUtc()
		{
			// One interval after the last recharge, e.g. 3 hours after LastRecharge with the
			// default.
			return LastRecharge.AddHours(RechargeHours);
		}

		private void Persist()
		{
			LocalDataProvider.GetLocalData().ScheduledEventBoostCount = CurrentBoostCount;
			LocalDataProvider.GetLocalData().LastScheduledEventBoostCharge = LastRecharge;
			LocalDataProvider.PersistLocalData();
		}

		public void SetLastCharge(DateTime newLastTime)
		{
			// Changes only the in-memory time. It reaches local data on the next Persist.
			Data.LastRecharge = newLastTime;
		}

		/// <summary>
		/// Fills to the maximum without changing LastRecharge.
		/// </summary>
		public virtual void TopOff()
		{
			if (Data.CurrentBoostCount == MaxBoostCount)
			{
				return;
			}
			Data.CurrentBoostCount = MaxBoostCount;
			Persist();

			ScheduledEventBoostsUpdatedSignal.Dispatch();
		}
	}

	public class ScheduledEventBoostsUpdatedSignal : Signal
	{
		
	}
}
