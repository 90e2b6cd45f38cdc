/*
 * Adds event points and rewards cards when reward thresholds are crossed. The points go into the
 * inventory's EventPoints total and into the per-event progress of both the local inventory and
 * the delta inventory, and each inventory is written by its own persister. The event's progress is
 * read before and after the addition. When the event configuration is found, both values are
 * placed against its ascending Thresholds list, and the difference in position gives the number of
 * reward cards. Rewarded cards are sent through the signal that adds cards without setting the
 * delta, and the card is reported to the rewards tracker and the currency event reporter. An
 * unknown event id adds the points but grants nothing.
 */
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using strange.extensions.command.impl;
using System.Collections.Generic;
using BravoNor.ScheduledEvents;
using BravoNor.Engine;
using BravoNor.CopernicusEvents;

namespace BravoNor.Inventory
{
    public class AddEventPointsToLocalPlayerInventoryCommand : Command
    {
        public AddEventPointsToLocalPlayerInventoryCommand() : base() { }

        [Inject]
        public AddEventPointsConfig AddEventPointsConfig { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        [Inject]
        public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

        [Inject]
        public AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal AddCardsSignal { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public IScheduledEventGameplayRewardsTracker ScheduledEventGameplayRewardsTracker { private get; set; }

        [Inject]
        public IScheduledEventGameCurrencyEventReporter ScheduledEventGameCurrencyEventReporter { private get; set; }

        public override void Execute()
        {
            ChannelLogger.LogDebug("SCHEDULED_EVENTS", () => string.Format("Adding {0} event points to event id {1}", AddEventPointsConfig.PointsToAdd, AddEventPointsConfig.EventId));

            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            // This total is changed only on the local inventory, and it reaches storage through
            // the write in AddPointsToEvent below.
            playerInventory.EventPoints += AddEventPointsConfig.PointsToAdd;

            var eventProgress = GetOrCreateEventProgress(playerInventory, AddEventPointsConfig.EventId);
            // Captured before any points are added, so it is the baseline for counting crossed
            // thresholds.
            int prevPoints = eventProgress.Points;

            AddPointsToEvent(playerInventory, LocalPlayerInventoryPersister);
            AddPointsToEvent(PlayerInventoryDeltaHolder.GetLocalPlayerInventory(), LocalPlayerInventoryDeltaPersister);

            // Fetched again after the addition to read the updated point count.
            eventProgress = GetOrCreateEventProgress(playerInventory, AddEventPointsConfig.EventId);
            int newPoints = eventProgress.Points;

            EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(AddEventPointsConfig.EventId);
            if (eventConfig != null)
            {
                var thresholds = eventConfig.Thresholds;
                // With thresholds [10, 20, 30], 8 points gives index 0 and 25 points gives index
                // 2, so two cards are earned.
                int prevIndex = FindIndexInRewardsThreshold(prevPoints, thresholds);
                int newIndex = FindIndexInRewardsThreshold(newPoints, thresholds);

                // A zero or negative point change gives no positive difference, so no card is
                // granted.
                int totalEarnedCards = newIndex - prevIndex;
                if (totalEarnedCards > 0)
                {
                    ChannelLogger.LogDebug("SCHEDULED_EVENTS", () => string.Format("Rewarding {0} copies of card id {1}", totalEarnedCards, eventConfig.Card));

                    AddCardsSignal.Dispatch(new Dictionary<int, int>() { { eventConfig.Card, totalEarnedCards } });
                    ScheduledEventGameplayRewardsTracker.RecordCardGuidEarned(eventConfig.Card);
                    ScheduledEventGameCurrencyEventReporter.ReportEventCardEarned(eventConfig.Card, 1);
                }
            }
        }

        /// <summary>
        /// Returns the index of the first threshold above points, which for ascending thresholds is
        /// the number reached: 10 points against [10, 20] gives 1, because an equal value counts as
        /// reached. Points beyond every threshold return Count.
        /// </summary>
        static int FindIndexInRewardsThreshold(int points, List<int> rewardThresholds)
        {
            for (int i = 0; i < rewardThresholds.Count; ++i)
            {
                if (points < rewardThresholds[i])
                {
                    return i;
                }
            }

            return rewardThresholds.Count;
        }

        /// <summary>
        /// Creates the Events dictionary and the event's entry when missing, keying events by the
        /// id's decimal string, for example "42".
        /// </summary>
        static EventProgress GetOrCreateEventProgress(PlayerInventory playerInventory, int eventId)
        {
            var playerInventoryEvents = playerInventory.Events ?? (playerInventory.Events = new Dictionary<string, EventProgress>());
            string playerInventoryEventKey = eventId.ToString();
            EventProgress eventProgress = playerInventoryEvents.ContainsKey(playerInventoryEventKey) ? playerInventoryEvents[playerInventoryEventKey] : playerInventoryEvents[playerInventoryEventKey] = new EventProgress();
            return eventProgress;
        }

        /// <summary>
        /// Each inventory gets the increment and is written at once with the persister passed in.
        /// </summary>
        void AddPointsToEvent(PlayerInventory playerInventory, Persister<PlayerInventory> persister)
        {
            var eventProgress = GetOrCreateEventProgress(playerInventory, AddEventPointsConfig.EventId);
            eventProgress.Points += AddEventPointsConfig.PointsToAdd;
            persister.Write(playerInventory);
        }
    }
}
