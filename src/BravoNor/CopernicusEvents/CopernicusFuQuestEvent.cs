/*
 * Plain data holder for one funnel quest metric, filled field by field before dispatch.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusFuQuestEvent
	{
		public string QuestID;
		public string QuestName;
		public string QuestDescription;
		public int FunnelNumber;
		public string RewardType;
		public int TimeToComplete;
		public string EventType;
	}
}
