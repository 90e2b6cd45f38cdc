/*
 * Plain data holders for quests given to a player: a list of individual quests, a long
 * NextAvailable value and hero quest chains keyed by string. Each chain holds a status string and
 * its active quest, and each quest holds an id, a claim token, a QuestReward and a list of integer
 * progress values.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class AwardedQuests
    {
        public List<IndividualQuest> Quests = new List<IndividualQuest>();
        public long NextAvailable = 0L;
        public Dictionary<string, HeroQuestChain> Chains = new Dictionary<string, HeroQuestChain>();
    }

    public class HeroQuestChain
    {
        public string Status;
        public IndividualQuest Active;
    }

    [System.Serializable]
    public class IndividualQuest
    {
        public string Id;
        public string ClaimToken;
        public QuestReward Rewards = new QuestReward();
        public List<int> Progress = new List<int>();
    }

    [System.Serializable]
    public class QuestReward
    {
        public int gems;
        public int silver;
        public int sparks;
        public List<string> pack = new List<string>();
        /// <summary>
        /// Nullable, yet it starts at -1 rather than null, so a new reward carries -1 until it is
        /// set.
        /// </summary>
        public int? cardId = -1;
    }
}
