/*
 * Client-side view of a quest: its id, claim string, rewards, type, start time and linked hero id.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BravoNor.Engine.Data;

namespace BravoNor.Engine.Data
{
    [ExcludeFromCodeCoverage]
    public class ClientQuestData
    {
        public string Id;
        public string Claim;
        public int Reward = 0;
        public bool LinearProgression = false;
        public DateTime UtcStartTime;
        public QuestReward Rewards;
        public QuestType QuestType;
        public string AssociatedHeroId;
        /// <summary>
        /// A quest counts as random exactly when LinearProgression is false, so a new instance is
        /// random by default.
        /// </summary>
        public bool IsRandomQuest()
        {
            return !LinearProgression;
        }
    }
}
