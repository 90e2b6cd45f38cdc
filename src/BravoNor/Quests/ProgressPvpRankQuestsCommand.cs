/*
 * Adds a rank test to out-of-game checks of ReachPvPRankQuestEventConfig events.
 */
using BravoNor.Inventory;
namespace BravoNor.Quests
{
	public class ProgressPvpRankQuestsCommand : CheckOutOfGameQuestCommand<ReachPvPRankQuestEventConfig>
	{
		[Inject]
		public int CurrentPlayerRank { private get; set; }
		
		public ProgressPvpRankQuestsCommand()
		{
		}
		
		protected override bool AdditionalClauses(QuestEventConfig questEvent)
		{
			// Met when the injected rank reaches the event's rank: rank 12 meets 10 and 12 but not
			// 13.
			return CurrentPlayerRank >= ((ReachPvPRankQuestEventConfig)questEvent).Rank;
		}
	}
}
