/*
 * Checks a scheduled events configuration and logs every problem on the SCHEDULED_EVENTS channel
 * instead of stopping at the first. Each event is checked on its own: its dictionary key must
 * equal its EventId, and it needs exactly four strictly increasing thresholds, an award card id of
 * zero or more, and an end date after its start date. The events are then sorted by start date,
 * and adjacent pairs must meet exactly, so any overlap or gap is reported. The result is true only
 * when no check failed.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Utilities;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventsConfigurationValidator
    {
        private readonly ChannelLogger Logger;

        public ScheduledEventsConfigurationValidator(ChannelLogger logger)
        {
            Logger = logger;
        }

        public bool ValidateEventsConfiguration(EventsConfiguration eventsConfig)
        {
            bool HasErrors = false;

            // A grace period of zero or less is rejected.
            if (eventsConfig.GracePeriod <= 0)
            {
                Logger.LogError("SCHEDULED_EVENTS", string.Format("GracePeriod is too short! Events will end immediately."));
                HasErrors = true;
            }

            List<EventConfiguration> SortedEventsConfigList = new List<EventConfiguration>();
            if (eventsConfig.Events == null)
            {
                Logger.LogError("SCHEDULED_EVENTS", string.Format("Events list is NULL!"));
                HasErrors = true;
            }
            else
            {
                foreach (var EventsKeyValuePair in eventsConfig.Events)
                {
                    string EventsConfigKey = EventsKeyValuePair.Key;
                    EventConfiguration EventConfigValue = EventsKeyValuePair.Value;

                    // Keys are compared as strings against EventId.ToString(), so the key "7"
                    // matches EventId 7.
                    if (EventsConfigKey != EventConfigValue.EventId.ToString())
                    {
                        Logger.LogError("SCHEDULED_EVENTS", string.Format("EventId ({0}:{1}) and EventsConfiguration.Events dictionary key ({2}) do not match!", EventConfigValue.EventId, EventConfigValue.Name, EventsConfigKey));
                        HasErrors = true;
                    }

                    if (EventConfigValue.Thresholds == null || EventConfigValue.Thresholds.Count != 4)
                    {
                        Logger.LogError("SCHEDULED_EVENTS", string.Format("EventId ({0}:{1}) does not have exactly 4 reward Threshold values!!", EventConfigValue.EventId, EventConfigValue.Name));
                        HasErrors = true;
                    }
                    else
                    {
                        // Starts at index 1 so each threshold is compared with the one before it.
                        // For example, 10, 20, 20, 40 fails at index 2 because 20 is not above 20,
                        // and each bad pair logs its own error.
                        for (int ThresholdIndex = 1; ThresholdIndex < EventConfigValue.Thresholds.Count; ++ThresholdIndex)
                        {
                            int LastThreshold = EventConfigValue.Thresholds[ThresholdIndex - 1];
                            int CurrentThreshold = EventConfigValue.Thresholds[ThresholdIndex];
                            if (CurrentThreshold <= LastThreshold)
                            {
                                Logger.LogError("SCHEDULED_EVENTS", string.Format("EventId ({0}:{1}) has incorrectly ordered reward Threshold values!", EventConfigValue.EventId, EventConfigValue.Name));
                                HasErrors = true;
                            }
                        }
                    }

                    if (EventConfigValue.Card < 0)
                    {
                        Logger.LogError("SCHEDULED_EVENTS", string.Format("EventId ({0}:{1}) does not have an award Card set!", EventConfigValue.EventId, EventConfigValue.Name));
                        HasErrors = true;
                    }

                    if (EventConfigValue.EndDate <= EventConfigValue.StartDate)
                    {
                        Logger.LogError("SCHEDULED_EVENTS", string.Format("EventId ({0}:{1}) has an end date that comes before the start date!", EventConfigValue.EventId, EventConfigValue.Name));
                        HasErrors = true;
                    }

                    // Every event is inserted, even one that failed a check above, so the overlap
                    // and gap checks still cover it.
                    InsertEventsConfigIntoSortedList(SortedEventsConfigList, EventConfigValue);
                }
            }

            // With the list ordered by start date, each event must start exactly when the previous
            // one ends. For example, an event ending at 1000 followed by one starting at 900
            // overlaps, and one starting at 1100 leaves a gap. With zero or one events the loop
            // does nothing.
            for (int ConfigIndex = 1; ConfigIndex < SortedEventsConfigList.Count; ++ConfigIndex)
            {
                EventConfiguration CurrentConfig = SortedEventsConfigList[ConfigIndex];
                EventConfiguration LastConfig = SortedEventsConfigList[ConfigIndex - 1];

                if (CurrentConfig.StartDate < LastConfig.EndDate)
                {
                    Logger.LogError("SCHEDULED_EVENTS",
                        string.Format("EventId ({0}:{1}) [From {2} to {3}] overlaps with adjacent EventId ({4}:{5}) [From {6} to {7}]",
                        LastConfig.EventId, LastConfig.Name, LongTimeToString(LastConfig.StartDate), LongTimeToString(LastConfig.EndDate),
                        CurrentConfig.EventId, CurrentConfig.Name, LongTimeToString(CurrentConfig.StartDate), LongTimeToString(CurrentConfig.EndDate)));
                    HasErrors = true;
                }

                if (CurrentConfig.StartDate > LastConfig.EndDate)
                {
                    Logger.LogError("SCHEDULED_EVENTS",
                        string.Format("Gap between EventId ({0}:{1}) [From {2} to {3}] and EventId ({4}:{5}) [From {6} to {7}]",
                        LastConfig.EventId, LastConfig.Name, LongTimeToString(LastConfig.StartDate), LongTimeToString(LastConfig.EndDate),
                        CurrentConfig.EventId, CurrentConfig.Name, LongTimeToString(CurrentConfig.StartDate), LongTimeToString(CurrentConfig.EndDate)));
                    HasErrors = true;
                }
            }

            return !HasErrors;
        }

        /// <summary>
        /// Treats the value as Unix seconds and formats it as year-month-day hours:minutes for the
        /// log messages.
        /// </summary>
        private static string LongTimeToString(long time)
        {
            return DateTimeUtils.UnixTimestampInSecondsToDateTime(time).ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// Walks past every entry whose start is not after the new one and inserts there, so events
        /// with equal start dates keep their arrival order. For example, existing starts 100, 200,
        /// 200 and a new start of 200 give index 3.
        /// </summary>
        private static void InsertEventsConfigIntoSortedList(List<EventConfiguration> eventConfigList, EventConfiguration eventConfig)
        {
            long newStartDate = eventConfig.StartDate;

            int InsertedItemIndex = 0;
            for (int i = 0; i < eventConfigList.Count; i++)
            {
                long currentStartDate = eventConfigList[i].StartDate;
                if (newStartDate < currentStartDate)
                {
                    break;
                }

                InsertedItemIndex += 1;
            }

            eventConfigList.Insert(InsertedItemIndex, eventConfig);
        }
    }
}
