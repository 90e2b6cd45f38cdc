/*
 * Seeds the quest progress history for one quest id. It adds a record with the target hero from
 * QuestProgressUtils, two progression state and count pairs set to NotStarted and 0, the total
 * goal from QuestDefinitionUtils and the reward from QuestProvider.
 */
namespace BravoNor.Quests
{
	public class AddNewQuestToQuestProgressRecordHistoryCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

		[Inject]
		public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

		[Inject]
		public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

		[Inject]
		public QuestProvider QuestProvider { private get; set; }

		public override void Execute()
		{
			var questReward = QuestProvider.GetQuestReward (QuestId);
			QuestProgressRecordHistory.AddRecord(QuestId, 
												 QuestProgressUtils.GetTargetHero(QuestId),
												 BravoNor.Engine.Data.QuestProgression.ProgressionState.NotStarted,
												 0,
												 BravoNor.Engine.Data.QuestProgression.ProgressionState.NotStarted,
												 0,
												 QuestDefinitionUtils.GetTotalQuestGoal(QuestId),
                                                 questReward);
		}
	}
}
