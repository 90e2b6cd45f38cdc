/*
 * Plain data holder for one quest metric event, including gem, silver and spark reward amounts.
 */
namespace BravoNor.CopernicusEvents
{
	public class CopernicusQuestEvent
	{
		public string QuestID;
		public string QuestName;
		public string QuestDescription;
		public string RewardType;
		public int GemRewardGemAmount;
		public int SilverRewardAmount;
		public int SparkRewardAmount;
		public int TimeToComplete;
		public string EventType;
	}
}
