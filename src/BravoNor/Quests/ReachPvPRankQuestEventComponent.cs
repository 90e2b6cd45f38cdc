/*
 * Inspector component that turns a target PvP rank into a ReachPvPRankQuestEventConfig, whose goal
 * is 1 regardless of the rank.
 */
using UnityEngine;

namespace BravoNor.Quests
{
	[AddComponentMenu("Quest - Reach Pvp Rank")]
	public class ReachPvPRankQuestEventComponent : QuestEventDataComponent
	{
		public int Rank;

		public override QuestEventConfig ToQuestEventConfig()
        {
            var reachPvPRankQuestEventConfig = new ReachPvPRankQuestEventConfig
            {
                Rank = Rank,
            };

            return reachPvPRankQuestEventConfig;
		}
	}
}
