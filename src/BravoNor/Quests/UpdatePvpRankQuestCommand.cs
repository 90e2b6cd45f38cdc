/*
 * After a PvP game, pushes the new rank into rank quests, then refreshes progress and state for
 * entries already in the game-over model's new-progress list, and finally signals that pending
 * quests should be turned in. It only updates existing entries and adds none, so a snapshot must
 * have filled the list first.
 */
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class UpdatePvpRankQuestCommand
    {
        [Inject]
        public QuestProgressProvider QuestProgressProvider { private get; set; }
        [Inject]
        public ProgressPvpRankQuestsSignal ProgressPvpRankQuestsSignal { private get; set; }
        [Inject]
        public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }        

        public virtual void UpdateGameOverQuestProgress(int rank)
        {
            // The rank signal is dispatched first, so the totals read below already include the
            // new rank.
            ProgressPvpRankQuestsSignal.Dispatch(rank);

            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.NewQuestProgress);
            TurnInPendingQuestsSignal.Dispatch();
        }

        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
            for (int i = 0; i < questProgressList.Count; ++i)
            {
                string questId = questProgressList[i].QuestId;
                GameOverQuestProgressModel.QuestProgressInfo questUpdate = questProgressList[i];
                // Entries whose quest has no player progress keep their snapshot values. Updated
                // entries are written back into the list by index.
                if (QuestProgressProvider.GetPlayerQuestProgress(questId) != null)
                {
                    questUpdate.Progress = QuestProgressUtils.GetTotalQuestProgress(questId);
                    questUpdate.State = QuestProgressUtils.GetUpdatedProgressionState(questId);

                    questProgressList[i] = questUpdate;
                }
            }
        }
    }
}
