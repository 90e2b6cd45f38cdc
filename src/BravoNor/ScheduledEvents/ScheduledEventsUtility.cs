/*
 * Answers timed-event questions for the local player: which event configuration is live now,
 * whether one has started or ended, how many points the player has and still needs, and which
 * bonus colors and point values apply. Every time check goes through GetAdjustedNowSeconds, which
 * adds a debug offset to real UTC epoch seconds, so all checks shift together when the offset
 * changes. Player progress is read from the local player's inventory, keyed by the event id as a
 * string. A missing inventory or entry becomes a neutral result such as false or 0 rather than an
 * exception. Point values and multipliers come from GatsClient properties, each read with a
 * built-in value passed alongside.
 */
using JetBrains.Annotations;
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.CopernicusEvents;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Multiplayer.Networking;
using BravoNor.UI;
using strange.extensions.command.impl;
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Components;
using BravoNor.Progression;
using BravoNor.Inventory;
using BravoNor.Identity;
using BravoNor.Common;
using BravoNor.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsUtility
    {

        #region Injects

        [Inject]
        public EventsConfigurationDataService EventsConfigurationDataService { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public HeroDataService HeroDataService { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public GatsClientInterface GatsClient { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        #endregion

        /// <summary>
        /// Scans the configuration values for a matching EventId instead of looking up by
        /// dictionary key, and returns the first match in enumeration order, or null when no event
        /// has that id.
        /// </summary>
        [CanBeNull]
        public virtual EventConfiguration FindEventConfiguration(int eventId)
        {
            var eventsConfiguration = EventsConfigurationDataService.GetEventsConfiguration();
            foreach (var eventConfig in eventsConfiguration.Events.Values)
            {
                if (eventConfig.EventId == eventId)
                {
                    return eventConfig;
                }
            }
            return null;
        }

        /// <summary>
        /// Of all events whose window contains the adjusted current time, returns the one that
        /// started most recently, or null when none is running.
        /// </summary>
        [CanBeNull]
        public virtual EventConfiguration GetEventConfigurationForCurrentUtcTime()
        {
            var eventsConfiguration = EventsConfigurationDataService.GetEventsConfiguration();
            long nowUnixTime = GetAdjustedNowSeconds();
            return FindLatestStartingEventConfigurationForTime(eventsConfiguration, nowUnixTime);
        }

        public virtual List<int> GetKnownEventIdsSortedByStartTime()
        {
            var eventsConfiguration = EventsConfigurationDataService.GetEventsConfiguration();
            var knownEvents = new List<EventConfiguration>();
            foreach (var eventConfig in eventsConfiguration.Events.Values)
            {
                knownEvents.Add(eventConfig);
            }
            // Sorts ascending by StartDate. List.Sort is not stable, so events with equal start
            // times may come out in either order.
            knownEvents.Sort((eventA, eventB) => eventA.StartDate.CompareTo(eventB.StartDate));

            var knownEventIds = new List<int>();
            foreach (var eventConfig in knownEvents)
            {
                knownEventIds.Add(eventConfig.EventId);
            }

            return knownEventIds;
        }

        /// <summary>
        /// Uses the half-open window [StartDate, EndDate). For example, with start 100 and end 200,
        /// now = 100 is active and now = 200 is not.
        /// </summary>
        public virtual bool IsEventActive(EventConfiguration eventConfig)
        {
            long currentTimeUnixTime = GetAdjustedNowSeconds();
            return currentTimeUnixTime >= eventConfig.StartDate && currentTimeUnixTime < eventConfig.EndDate;
        }

        /// <summary>
        /// Expiry begins exactly at EndDate, where IsEventActive turns false, so an event is never
        /// both active and expired at the same moment.
        /// </summary>
        public virtual bool IsEventExpired(EventConfiguration eventConfig)
        {
            long currentTimeUnixTime = GetAdjustedNowSeconds();
            return currentTimeUnixTime >= eventConfig.EndDate;
        }

        private long GetAdjustedNowSeconds()
        {
            DateTime nowUtc = DateTimeFactory.UtcNow();
            // Adds the debug offset in seconds to the real epoch time. For example, real time
            // 1,000,000 with offset 3,600 is treated as 1,003,600.
            return nowUtc.ToEpochTimeSecondsInt64() + DebugConfig.ScheduledEventsCurrentTimeOffset;
        }

        /// <summary>
        /// Picks the color deterministically from the identity hash plus the event id, taken modulo
        /// the number of colors. With a hash of 10, event 3 and four colors, (10 + 3) % 4 = 1
        /// selects the second color, and the next event id shifts the choice by one. Users without
        /// an identity all hash the same input, so they share one color per event.
        /// </summary>
        public virtual CardColor GetBonusColorsForLocalUserInEvent(EventConfiguration eventConfig)
        {
            var identity = IdentityProvider.HasIdentity() ? IdentityProvider.GetIdentity() : string.Empty;
            var hash = PortableStringHash.Generate(identity);
            var orderedColors = ScheduledEventsConstants.OrderedBonusColors;
            var bonusColorEventOffsetIndex = ((long)hash + eventConfig.EventId) % orderedColors.Length;
            return orderedColors[bonusColorEventOffsetIndex];
        }

        public virtual List<CardColor> GetMatchingBonusColorsForHeroInEvent(string heroId, EventConfiguration eventConfig)
        {
            var heroConfig = HeroDataService.GetHero(heroId);
            var heroColors = heroConfig.Colors;
            var bonusColors = GetBonusColorsForLocalUserInEvent(eventConfig);
            // The colors are combined as a bit mask, so the AND keeps only the colors that appear
            // both on the hero and in the bonus. CardColorUtils then splits the result into a list
            // of single colors.
            var combinedColorValue = heroColors & bonusColors;
            return CardColorUtils.GetColors(combinedColorValue);
        }

        /// <summary>
        /// Same half-open window as IsEventActive. Because the comparison is a strict &gt;, a tie
        /// on StartDate keeps whichever event was enumerated first.
        /// </summary>
        private static EventConfiguration FindLatestStartingEventConfigurationForTime(EventsConfiguration events, long now)
        {
            EventConfiguration eventConfigForNow = null;
            foreach (var kvp in events.Events)
            {
                var eventConfig = kvp.Value;

                if (now >= eventConfig.StartDate && now < eventConfig.EndDate)
                {
                    if (eventConfigForNow == null || eventConfig.StartDate > eventConfigForNow.StartDate)
                    {
                        eventConfigForNow = eventConfig;
                    }
                }
            }
            return eventConfigForNow;
        }

        /// <summary>
        /// Uses the per-event localization key when the mapper has it and otherwise the shared key.
        /// For event 7, SCHEDULED_EVENTS_HEADER_CUSTOM_7 wins if it exists.
        /// </summary>
        public string GetHubHeaderKeyForEvent(int eventId)
        {
            string overrideKey = $"SCHEDULED_EVENTS_HEADER_CUSTOM_{eventId}";
            return LocalizationMapper.HasKey(overrideKey) ? overrideKey : "SCHEDULED_EVENTS_HEADER";
        }
        public string GetButtonLabelKeyForEvent(int eventId)
        {
            string overrideKey = $"SCHEDULED_EVENTS_HUB_BUTTON_CUSTOM_{eventId}";
            return LocalizationMapper.HasKey(overrideKey) ? overrideKey : "SCHEDULED_EVENTS_HUB_BUTTON";
        }

        /// <summary>
        /// A positive Done counter means the wrap-up was seen. A player with no progress record for
        /// the event counts as not having seen it.
        /// </summary>
        public virtual bool HasScheduledEventWrapUpBeenSeenByPlayer(int eventId)
        {
            var progress = GetPlayerProgressForEvent(eventId);

            if (progress == null)
            {
                return false;
            }
            else
            {
                return progress.Done > 0;
            }
        }

        /// <summary>
        /// A positive Started counter means the event was seen. A missing progress record returns
        /// false.
        /// </summary>
        public virtual bool HasScheduledEventBeenSeenByPlayer(int eventId)
        {
            var progress = GetPlayerProgressForEvent(eventId);

            if (progress == null)
            {
                return false;
            }
            else
            {
                return progress.Started > 0;
            }
        }

        /// <summary>
        /// Any positive point total counts as progress. A missing record counts as none.
        /// </summary>
        public virtual bool HasUserMadeProgressInEvent(int eventId)
        {
            var progress = GetPlayerProgressForEvent(eventId);

            if (progress == null)
            {
                return false;
            }
            else
            {
                return progress.Points > 0;
            }
        }

        /// <summary>
        /// Treats the last threshold as the finish line. With thresholds [10, 25, 50], 50 points
        /// returns true and 49 returns false. An unknown event or an empty threshold list returns
        /// false.
        /// </summary>
        public virtual bool HasUserCompletedEvent(int eventId)
        {
            var progress = GetPlayerProgressForEvent(eventId);
            if (progress == null)
            {
                return false;
            }
            var eventConfiguration = FindEventConfiguration(eventId);
            if (eventConfiguration == null || eventConfiguration.Thresholds == null || eventConfiguration.Thresholds.Count == 0)
            {
                return false;
            }
            return eventConfiguration.Thresholds[eventConfiguration.Thresholds.Count - 1] <= progress.Points;
        }

        /// <summary>
        /// Returns the final threshold minus the earned points, floored at zero. With a final
        /// threshold of 50, 30 points gives 20 and 60 points gives 0. An unknown event or empty
        /// thresholds also gives 0, which looks the same as a finished event.
        /// </summary>
        public virtual int GetRemainingPointsToFinishEvent(int eventId)
        {
            var eventConfiguration = FindEventConfiguration(eventId);
            if (eventConfiguration == null || eventConfiguration.Thresholds == null || eventConfiguration.Thresholds.Count == 0)
            {
                return 0;
            }
            int finalThreshold = eventConfiguration.Thresholds[eventConfiguration.Thresholds.Count - 1];
            int currentPoints = GetEarnedEventPointsForEvent(eventId);
            int remainingPoints = Math.Max(finalThreshold - currentPoints, 0);

            return remainingPoints;
        }

        /// <summary>
        /// Returns -1 for a null configuration and 0 when the player has no progress record.
        /// Otherwise the threshold index is computed from the points by the reward-threshold
        /// utility.
        /// </summary>
        public int GetCurrentThreshold(EventConfiguration eventConfiguration)
        {
            if (eventConfiguration == null) return -1;
            var progress = GetPlayerProgressForEvent(eventConfiguration.EventId);
            return progress == null ? 0 : ScheduledEventRewardThresholdUtilities.GetCurrentThresholdIndex(progress.Points, eventConfiguration.Thresholds);
        }

        /// <summary>
        /// A null configuration or a missing progress record yields 0 completed thresholds.
        /// Otherwise the count is computed from the points and the thresholds.
        /// </summary>
        public int GetCountOfCompletedThresholds(EventConfiguration eventConfiguration)
        {
            if (eventConfiguration == null) return 0;
            var progress = GetPlayerProgressForEvent(eventConfiguration.EventId);
            return progress == null ? 0 : ScheduledEventRewardThresholdUtilities.GetCountOfCompletedThresholds(progress.Points, eventConfiguration.Thresholds);
        }

        public virtual int GetBaseEventPointsForPveGame(bool isBossNode)
        {
            // Boss-node wins and other wins read separate property keys, and 5 is passed alongside
            // both.
            return isBossNode ? GatsClient.GetIntegerProperty("pveBossWinEventPoints", 5) : GatsClient.GetIntegerProperty("pveWinEventPoints", 5);
        }

        /// <summary>
        /// Only Casual, Challenge and Ranked read a property, each with 15 passed alongside. Any
        /// other mode earns 0 base points.
        /// </summary>
        public virtual int GetBaseEventPointsForPvpGame(PvpMode pvpMode)
        {
            switch (pvpMode)
            {
                case PvpMode.Casual:
                    return GatsClient.GetIntegerProperty("casualPvpWinEventPoints", 15);
                case PvpMode.Challenge:
                    return GatsClient.GetIntegerProperty("challengePvpWinEventPoints", 15);
                case PvpMode.Ranked:
                    return GatsClient.GetIntegerProperty("rankedPvpWinEventPoints", 15);
            }
            return 0;
        }

        /// <summary>
        /// Only one or two matching colors give a multiplier. Any other count, including 0 or 3,
        /// returns 0, which MultiplyEventPoints treats as leaving the points unchanged.
        /// </summary>
        public virtual float GetEventPointMultiplier(int matchingColors)
        {
            switch (matchingColors)
            {
                case 1: return GatsClient.GetFloatProperty("eventPointBoostOneMatch", 2f);
                case 2: return GatsClient.GetFloatProperty("eventPointBoostTwoMatches", 4f);
            }
            return 0.0f;
        }

        /// <summary>
        /// A zero multiplier returns the base points as they are. Any other multiplier rounds the
        /// product up. For example, 15 × 2 = 30, and 5 × 1.5 = 7.5 becomes 8.
        /// </summary>
        public static int MultiplyEventPoints(int basePoints, float multiplier)
        {
            if (multiplier == 0.0f)
            {
                return basePoints;
            }
            double preciseMathResult = basePoints * multiplier;
            return (int)Math.Ceiling(preciseMathResult);
        }

        /// <summary>
        /// Collects events whose start is still in the future relative to the adjusted time, in
        /// dictionary enumeration order and unsorted.
        /// </summary>
        public virtual List<EventConfiguration> GetEventsThatHaveNotStarted()
        {
            var eventConfigurations = new List<EventConfiguration>();
            long currentTime = GetAdjustedNowSeconds();
            var events = EventsConfigurationDataService.GetEventsConfiguration();
            foreach (var eventConfig in events.Events.Values)
            {
                if (currentTime < eventConfig.StartDate)
                {
                    eventConfigurations.Add(eventConfig);
                }
            }
            return eventConfigurations;
        }

        public virtual int GetEarnedEventPointsForEvent(int eventId)
        {
            var progress = GetPlayerProgressForEvent(eventId);
            return (progress == null) ? 0 : progress.Points;
        }

        /// <summary>
        /// Every progress query goes through this method. It returns null when the inventory, its
        /// Events map or the entry for the event id's decimal string is missing.
        /// </summary>
        private EventProgress GetPlayerProgressForEvent(int eventId)
        {
            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            if (playerInventory == null || playerInventory.Events == null)
            {
                return null;
            }
            string eventIdString = eventId.ToString();
            if (playerInventory.Events.ContainsKey(eventIdString))
            {
                return playerInventory.Events[eventId.ToString()];
            }
            return null;
        }
    }
}
