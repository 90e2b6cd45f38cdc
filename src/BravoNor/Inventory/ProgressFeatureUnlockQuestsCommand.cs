/*
 * Records one unit of progress for feature-unlock events in the player's active quests. Execute
 * walks the provider's active quest ids and skips any that QuestProgressUtils says cannot
 * progress. For each remaining quest it looks up the quest config and handles every
 * FeatureUnlockQuestEventConfig among its events. Each such event tags the user and dispatches
 * RecordQuestProgressSignal, and the user data is saved once per quest that had at least one.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Quests;
namespace BravoNor.Inventory
{
	public class ProgressFeatureUnlockQuestsCommand : HeroesCommand
	{
		[Inject]
		public QuestDataService QuestDataService { private get; set; }
		
		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }
		
		[Inject]
		public QuestProvider QuestProvider { private get; set; }
		
		[Inject]
		public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }
		
		[Inject]
		public UserService UserService { private get; set; }
		
		public ProgressFeatureUnlockQuestsCommand()
		{
		}
		
		public override void Execute()
		{
			List<string> activeQuests = QuestProvider.GetActiveQuests();
			foreach (string questId in activeQuests)
			{
				if (!QuestProgressUtils.CanProgress(questId))
				{
					continue;
				}
				RecordQuestProgress(questId);
			}
		}
		
		private void RecordQuestProgress(string activeQuestId)
		{
			bool recordedProgress = false;
			QuestConfig quest = QuestDataService.GetQuest(activeQuestId);
			foreach (QuestEventConfig questEvent in quest.QuestEvents)
			{
				// Events of other types are left alone, so a quest with none of them neither tags
				// nor saves.
				FeatureUnlockQuestEventConfig featureUnlockQuestEventConfig = questEvent as FeatureUnlockQuestEventConfig;
				if (featureUnlockQuestEventConfig != null)
				{
					// The tag is keyed by the event's QuestId with 1 as its value, the same amount
					// sent in the signal.
					UserService.Tag(DynamicTagType.FeatureUnlockCompletion, questEvent.QuestId, 1);
					recordedProgress = true;
					RecordQuestProgressSignal.Dispatch(questEvent, 1);
				}
			}
			// The save runs once after the loop rather than once per event, and only when
			// something was recorded.
			if (recordedProgress)
			{
				UserService.Save();
			}
		}
	}
}
