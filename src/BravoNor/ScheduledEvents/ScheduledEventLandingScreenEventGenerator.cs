/*
 * Decides which scheduled-event landing screen entry, if any, to show. Nothing is produced unless
 * the feature toggle is on and the mulligan feature is unlocked. An expired event with user
 * progress and an unseen wrap-up takes priority over the current event. The returned entry, when
 * started, opens the event hub and dispatches a signal that marks events as started or done.
 */
using System.Collections.Generic;
using BravoNor.LandingScreen;
using BravoNor.Quests;
using BravoNor.Common;
using JetBrains.Annotations;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventLandingScreenEventGenerator
    {
        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public ShowScheduledEventHubSignal ShowScheduledEventHubSignal { private get; set; }

        [Inject]
        public MarkOldEventsAsStartedAndDoneSignal MarkOldEventsAsStartedAndDoneSignal { private get; set; }

        [Inject]
        public MarkScheduledEventsAsStartedOrDoneSignal MarkScheduledEventsAsStartedOrDoneSignal { private get; set; }

        [Inject]
        public FeatureUnlockUtils FeatureUnlockUtils { private get; set; }
        
        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Returns null when gated off or when neither an expired wrap-up nor an unseen current
        /// event is found; it is virtual so it can be overridden.
        /// </summary>
        [CanBeNull]
        public virtual LandingScreenEvent Generate()
        {
            if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ScheduledEvents))
            {
                return null;
            }

            if (!FeatureUnlockUtils.IsMulliganUnlocked())
            {
                return null;
            }

            LandingScreenEvent resultShowExpiredEvent = GenerateShowExpiredEvent();
            if (resultShowExpiredEvent != null)
            {
                return resultShowExpiredEvent;
            }

            return GenerateShowNewEvent();
        }

        /// <summary>
        /// Walks the ids from last to first by start time, so the most recently started expired
        /// event wins. Events without a configuration or not yet expired are skipped, and the first
        /// one with progress and an unseen wrap-up is returned. For example, with sorted ids [4, 7,
        /// 9], where 9 is still running and 7 is expired with progress, the result is an entry for
        /// 7.
        /// </summary>
        private LandingScreenEvent GenerateShowExpiredEvent()
        {
            List<int> eventIdsSortedByStartDate = ScheduledEventsUtility.GetKnownEventIdsSortedByStartTime();

            for (int i = eventIdsSortedByStartDate.Count - 1; i >= 0; i--)
            {
                int eventId = eventIdsSortedByStartDate[i];
                EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(eventId);
                if (eventConfig == null)
                {
                    continue;
                }

                bool eventIsActive = ScheduledEventsUtility.IsEventExpired(eventConfig);
                if (!eventIsActive)
                {
                    continue;
                }
                
                bool hasMadeProgressInEvent = ScheduledEventsUtility.HasUserMadeProgressInEvent(eventId);    
                
                if (hasMadeProgressInEvent && !ScheduledEventsUtility.HasScheduledEventWrapUpBeenSeenByPlayer(eventId))
                {
                    LandingScreenEvent eventToShow = new LandingScreenEvent
                    {
                        SortOrder = LandingScreenEventSortOrder.ScheduledEventDisplay,
                        OnStartAction = () =>
                        {
                            ShowScheduledEventHubSignal.Dispatch(eventId);
                            MarkOldEventsAsStartedAndDoneSignal.Dispatch(new MarkOldEventsAsStartedAndDoneParams {LastEventToMark = eventId}); // all previous events should be marked as "started and done" when a user enters a new event
                        },
                    };
                    return eventToShow;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the configuration for the current UTC time, and only when the player has not seen
        /// it yet. Starting the entry opens the hub and marks that single event id as started.
        /// </summary>
        private LandingScreenEvent GenerateShowNewEvent()
        {
            EventConfiguration currentEvent = ScheduledEventsUtility.GetEventConfigurationForCurrentUtcTime();
            if (currentEvent != null && !ScheduledEventsUtility.HasScheduledEventBeenSeenByPlayer(currentEvent.EventId))
            {
                LandingScreenEvent eventToShow = new LandingScreenEvent
                {
                    SortOrder = LandingScreenEventSortOrder.ScheduledEventDisplay,
                    OnStartAction = () =>
                    {
                        ShowScheduledEventHubSignal.Dispatch(currentEvent.EventId);
                        MarkScheduledEventsAsStartedOrDoneParams signalParams = new MarkScheduledEventsAsStartedOrDoneParams
                        {
                            MarkAsStarted = true
                        };
                        signalParams.EventIds.Add(currentEvent.EventId);
                        MarkScheduledEventsAsStartedOrDoneSignal.Dispatch(signalParams);
                    }
                };
                return eventToShow;
            }

            return null;
        }
    }
}
