/*
 * Forces a quest to complete. It records each event's goal as its progress, then dispatches a
 * completion check and a turn-in of pending quests. The order matters: the check must see full
 * progress before the turn-in runs.
 */
using BravoNor.Application;
using static BravoNor.Engine.Data.QuestProgression;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;

namespace BravoNor.Quests
{
	public class CheatCompleteQuestCommand : HeroesCommand
	{
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestProgressRecorder QuestProgressRecorder { private get; set; }

		[Inject]
		public QuestDataService QuestDataService { private get; set; }

		[Inject]
		public CheckQuestCompletionSignal CheckQuestCompletionSignal { private get; set; }

		[Inject]
		public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

		public override void Execute()
		{
			QuestConfig quest = QuestDataService.GetQuest(QuestId);
			foreach (QuestEventConfig questEvent in quest.QuestEvents)
			{
				// Recording the goal value fills each event's progress to exactly its target.
				QuestProgressRecorder.RecordQuestProgress(QuestId, questEvent.EventId, questEvent.GetGoal());
			}

			CheckQuestCompletionSignal.Dispatch(QuestId, false);

			TurnInPendingQuestsSignal.Dispatch();
		}
	}
}
