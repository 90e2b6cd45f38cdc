/*
 * Reads the progression state of the injected QuestId once and reacts to it: a completed quest may
 * start the quest popup queue, and a quest needing a reset is set back to InProgress. The state
 * comes from QuestProgressUtils, and the reset is written through QuestProgressProvider.
 */
using BravoNor.Application;
using BravoNor.Engine;
using static BravoNor.Engine.Data.QuestProgression;

namespace BravoNor.Quests
{
	public class CheckQuestCompletionCommand : HeroesCommand
	{
		[Inject]
		public string QuestId { private get; set; }

		[Inject]
		public QuestProgressUtils QuestProgressUtils { private get; set; }

        [Inject]
        public QuestDefinitionUtils QuestDefinitionUtils { private get; set; }

		[Inject]
		public QuestProgressProvider QuestProgressProvider { private get; set; }

		[Inject]
		public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		/// <summary>
		/// Completed may queue the quest popups. ResetNeeded puts the quest back to InProgress. Any
		/// other state does nothing.
		/// </summary>
		public override void Execute()
		{
			// Both branches test this one value, so the reset written below is not checked again
			// in this run.
			var currentState = QuestProgressUtils.GetUpdatedProgressionState(QuestId);
			if (currentState == ProgressionState.Completed)
			{
				Logger.LogVerbose("QUESTS", $"Quest '{QuestId}' completed");


                // The quest definition decides whether completing this quest opens the toast
                // queue, so completion alone does not start popups.
                if (QuestDefinitionUtils.DoesQuestCompletionStartQuestToastQueue(QuestId))
                {
                    Logger.LogVerbose("QUESTS", "Dispatching ShowQuestPopupsSignal");
                    // The empty callback means nothing runs after the popups.
                    ShowQuestPopupsFromQueueSignal.Dispatch(() => {});
                }
			}
			else if (currentState == ProgressionState.ResetNeeded)
			{
				QuestProgressProvider.SetQuestProgressionState(QuestId, ProgressionState.InProgress);
			}
		}
	}
}
