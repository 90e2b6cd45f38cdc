/*
 * Timed command that loads the feature-unlock progression data stored under the key
 * LocalFeatureUnlockQuestProgression and passes it to
 * FeatureUnlockUtils.ConfigureFeatureUnlockProgression.
 */
using BravoNor.Application;
using BravoNor.Game;
using BravoNor.Quests;
namespace BravoNor.Inventory
{
	public class InitFeatureUnlockUtilsCommand : TimedCommand
	{
		[Inject]
		public JsonFeatureUnlockQuestDataService JsonFeatureUnlockQuestDataService { private get; set; }
		
		[Inject]
		public FeatureUnlockUtils FeatureUnlockQuestUtils { private get; set; }
		
		public InitFeatureUnlockUtilsCommand()
		{
		}
		
		protected override void OnExecute()
		{
			FeatureUnlockQuestProgression data = JsonFeatureUnlockQuestDataService.GetData("LocalFeatureUnlockQuestProgression");
			FeatureUnlockQuestUtils.ConfigureFeatureUnlockProgression(data);
		}
	}
}
