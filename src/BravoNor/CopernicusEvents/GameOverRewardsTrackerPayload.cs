/*
 * Collects game-over reward currency events in a list so they can be reported later. The holder
 * creates a fresh payload right after injection and on every ClearPayload call. Each Add method
 * builds one CopernicusGameCurrencyEvent with a fixed source, a reward type and a subtype string,
 * then appends it. The list therefore keeps events in the order they were added.
 */
using System.Collections.Generic;

namespace BravoNor.CopernicusEvents
{
    public class GameOverRewardsTrackerPayloadHolder
    {
        public virtual GameOverRewardsTrackerPayload Payload { get; private set; }

        /// <summary>
        /// PostConstruct guarantees Payload is non-null after injection. A later call assigns a new
        /// empty payload instead of emptying the old list, so code still holding the old payload
        /// keeps its events.
        /// </summary>
        [PostConstruct]
        public virtual void ClearPayload()
        {
            this.Payload = new GameOverRewardsTrackerPayload();
        }
    }

    public class GameOverRewardsTrackerPayload
    {
        public List<CopernicusGameCurrencyEvent> TrackedGameCurrencyEvents { get; private set; }

        public GameOverRewardsTrackerPayload()
        {
            this.TrackedGameCurrencyEvents = new List<CopernicusGameCurrencyEvent>();
        }

        public const string DAILY_BATTLE_SINGLE_REWARD_SUBTYPE = "DailyBattle";
        public const string DAILY_BATTLE_CUMULATIVE_REWARD_SUBTYPE_FORMAT = "D{0} Reward";
        public const string SCHEDULED_EVENT_REWARD_SUBTYPE = "PointsEarned";

        /// <summary>
        /// Every single Daily Battle reward shares the same fixed subtype, so reports cannot tell
        /// these rewards apart by subtype.
        /// </summary>
        public virtual void AddTrackedSingleDailyBattleGameOverReward(CopernicusGameCurrencyType rewardType, int amount)
        {
            var receivedEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.BotD,
                Type = rewardType,
                SubType = DAILY_BATTLE_SINGLE_REWARD_SUBTYPE,
                Amount = amount
            };

            TrackedGameCurrencyEvents.Add(receivedEvent);
        }

        public virtual void AddTrackedCumulativeDailyBattleGameOverReward(
            CopernicusGameCurrencyType rewardType,
            int dayNumber,
            int amount)
        {
            // For example, day 3 gives the subtype "D3 Reward".
            var formatedDayString = string.Format(DAILY_BATTLE_CUMULATIVE_REWARD_SUBTYPE_FORMAT, dayNumber);

            var receivedEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.BotD,
                Type = rewardType,
                SubType = formatedDayString,
                Amount = amount
            };

            TrackedGameCurrencyEvents.Add(receivedEvent);
        }

        public virtual void AddTrackedScheduledEventGameOverReward(int eventPointsEarned)
        {
            // Scheduled event points also carry the BotD source. Only the EventPoints type and the
            // PointsEarned subtype tell them apart from Daily Battle rewards.
            var receivedEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.BotD,
                Type = CopernicusGameCurrencyType.EventPoints,
                SubType = SCHEDULED_EVENT_REWARD_SUBTYPE,
                Amount = eventPointsEarned
            };

            TrackedGameCurrencyEvents.Add(receivedEvent);
        }
    }
}
