/*
 * Keeps a retry cooldown as one persisted UTC time, EligibleDailyBattleRetryTime. Start sets it to
 * now plus a delay, Clear sets it to DateTime.MinValue, and the timer is active only while now is
 * before it. Both Start and Clear persist the change and dispatch
 * DailyBattleRetryTimerStatusChangedSignal.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;

namespace BravoNor.DailyBattle
{
    public class DailyBattleRetryTimerStatusChangedSignal : strange.extensions.signal.impl.Signal { }

    public class DailyBattleRetryTimer
    {
        /// <summary>
        /// Passed as the fallback value to GetFloatProperty: one hour.
        /// </summary>
        public const float DEFAULT_RETRY_DELAY_SECONDS = 3600f;
        public const string DAILY_BATTLE_RETRY_DELAY_GATS_KEY = "DailyBattleRetryDelaySeconds";
        
        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }
        
        [Inject]
        public DailyBattleRetryTimerStatusChangedSignal DailyBattleRetryTimerStatusChangedSignal { private get; set; }
        
        [Inject]
        public GatsClientInterface GatsClient { private get; set; }
        
        public virtual void Start()
        {
            // e.g. now 12:00 UTC with the default delay gives an eligible time of 13:00 UTC. Any
            // running timer is overwritten.
            LocalDataProvider.GetLocalData().EligibleDailyBattleRetryTime = DateTimeFactory.UtcNow().Add(GetRetryDelay());
            LocalDataProvider.PersistLocalData();
            DailyBattleRetryTimerStatusChangedSignal.Dispatch();
        }

        public virtual void Clear()
        {
            // MinValue is before any real current time, so IsActive becomes false at once.
            LocalDataProvider.GetLocalData().EligibleDailyBattleRetryTime = DateTime.MinValue;
            LocalDataProvider.PersistLocalData();
            DailyBattleRetryTimerStatusChangedSignal.Dispatch();
        }

        public virtual DateTime EligibleRetryTime => LocalDataProvider.GetLocalData().EligibleDailyBattleRetryTime;

        public TimeSpan GetTimeLeftBeforeRetry()
        {
            if (!IsActive)
            {
                // Returns zero rather than a negative span once the eligible time has passed.
                return new TimeSpan(0);
            }
            return LocalDataProvider.GetLocalData().EligibleDailyBattleRetryTime - DateTimeFactory.UtcNow();
        }

        public virtual bool IsActive => DateTimeFactory.UtcNow() < LocalDataProvider.GetLocalData().EligibleDailyBattleRetryTime;

        private TimeSpan GetRetryDelay()
        {
            var retryDelaySeconds = GatsClient.GetFloatProperty(DAILY_BATTLE_RETRY_DELAY_GATS_KEY, DEFAULT_RETRY_DELAY_SECONDS);
            return TimeSpan.FromSeconds(retryDelaySeconds);
        }
    }
}
