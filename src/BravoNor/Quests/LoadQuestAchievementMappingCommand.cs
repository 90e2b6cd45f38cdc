/*
 * Loads the QuestAchievementMappingList asset from its config path and gives it to
 * QuestAchievementMonitor, which replaces its quest-to-achievement map with the asset's entries.
 */
using BravoNor.Application;
using BravoNor.Quests;
namespace BravoNor.Quests
{
	public class LoadQuestAchievementMappingCommand : HeroesCommand
	{
		[Inject]
		public ResourceLoader ResourceLoader { private get; set; }
		
		[Inject]
		public QuestAchievementMonitor QuestAchievementMonitor { private get; set; }
		
		public LoadQuestAchievementMappingCommand()
		{
		}
		
		public override void Execute()
		{
			QuestAchievementMappingList questAchievementMappingList = ResourceLoader.LoadResource<QuestAchievementMappingList>("Assets/config/QuestAchievementMappingList");
			QuestAchievementMonitor.SetQuestAchievementMapping(questAchievementMappingList);
		}
	}
}
