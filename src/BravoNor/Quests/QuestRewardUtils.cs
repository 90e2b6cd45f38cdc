/*
 * Turns a QuestReward into an ordered list of reward types and reports a display amount for each
 * type. GetRewardTypes adds Gems, Sparks, Pack and Card, in that fixed order, for each part
 * present, then pads with None up to the expected count. Callers pair the entries with icons by
 * index.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class QuestRewardUtils
    {
        public const int MAX_AWARD_TYPES = 5;

        public static List<QuestRewardType> GetRewardTypes(QuestReward reward, int expectedRewardTypes)
        {
            var rewardTypes = new List<QuestRewardType>();

            if (reward.gems > 0)
            {
                rewardTypes.Add(QuestRewardType.Gems);
            }

            if (reward.sparks > 0)
            {
                rewardTypes.Add(QuestRewardType.Sparks);
            }

            if (reward.pack.Count > 0)
            {
                rewardTypes.Add(QuestRewardType.Pack);
            }

            // A missing card id counts as -1, so only a card id other than -1 adds Card.
            if (reward.cardId.GetValueOrDefault(-1) != -1)
            {
                rewardTypes.Add(QuestRewardType.Card);
            }

            // Only pads and never trims: if four parts are present and two are expected, all four
            // are returned.
            while (rewardTypes.Count < expectedRewardTypes)
            {
                rewardTypes.Add(QuestRewardType.None);
            }

            return rewardTypes;
        }

        /// <summary>
        /// Card and None show an empty string; the other listed types show their amount as a plain
        /// integer string.
        /// </summary>
        public static string GetRewardString(QuestReward reward, QuestRewardType rewardType)
        {
            switch (rewardType)
            {
                case QuestRewardType.None:
                case QuestRewardType.Card:
                    return string.Empty;
                case QuestRewardType.Gems:
                case QuestRewardType.Silver:
                case QuestRewardType.Sparks:
                case QuestRewardType.Pack:
                    return GetRewardAmount(reward, rewardType).ToString();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public static int GetRewardAmount(QuestReward reward, QuestRewardType rewardType)
        {
            switch (rewardType)
            {
                case QuestRewardType.None:
                    return 0;
                case QuestRewardType.Gems:
                    return reward.gems;
                case QuestRewardType.Sparks:
                    return reward.sparks;
                case QuestRewardType.Pack:
                    // A pack reward's amount is the number of packs in its list, and a card always
                    // counts as one.
                    return reward.pack.Count;
                case QuestRewardType.Card:
                    return 1;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Uses the full Rewards object when it is present; when it is null, builds a gems-only
        /// reward from the single Reward value.
        /// </summary>
        public static QuestReward PullQuestRewardFromClientQuestData(ClientQuestData questData)
        {
            if (questData.Rewards != null)
            {
                return questData.Rewards;
            }

            return new QuestReward {gems =  questData.Reward};
        }
    }
}
