/*
 * Sends one quests-table metric for a quest event: the base payload for that table is extended
 * with the quest's id, name, description, reward amounts, completion time and event type, all
 * copied from the injected CopernicusQuestEvent.
 */
using System;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusQuestEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusQuestEvent CopernicusQuestEvent { private get; set; }
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            var data = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Quests);
            // FBID is always sent as an empty string.
            data["FBID"] = String.Empty;
            data["QuestID"] = CopernicusQuestEvent.QuestID;
            data["QuestName"] = CopernicusQuestEvent.QuestName;
            data["QuestDescription"] = CopernicusQuestEvent.QuestDescription;
            data["RewardType"] = CopernicusQuestEvent.RewardType;
            // RewardAmount holds the gem amount; silver and spark amounts go in their own columns
            // below.
            data["RewardAmount"] = CopernicusQuestEvent.GemRewardGemAmount;
            // The completion time comes from the event itself, not from a progress tracker.
            data["TimeToComplete"] = CopernicusQuestEvent.TimeToComplete;
            data["EventType"] = CopernicusQuestEvent.EventType;
            data["SilverRewardAmount"] = CopernicusQuestEvent.SilverRewardAmount;
            data["SparkRewardAmount"] = CopernicusQuestEvent.SparkRewardAmount;
            CopernicusClient.SendMetric(CopernicusTables.Quests, data);
        }
    }
}
