/*
 * Takes the before-game snapshot of quest progress. It empties both lists in the game-over model,
 * then fills the old-progress list with one entry per currently active quest, holding its total
 * progress, state, reward and target hero. The final snapshot later fills the new-progress list
 * the same way, so the two lists can be compared quest by quest.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
    public class SnapshotInitialQuestProgressCommand : Command
    {
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        public override void Execute()
        {
            // Clearing both lists here resets the model for a new game, because the final snapshot
            // only appends.
            GameOverQuestProgressModel.OldQuestProgress.Clear();
            GameOverQuestProgressModel.NewQuestProgress.Clear();
            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.OldQuestProgress);
        }

        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
            // With no active quests, the old-progress list stays empty.
            List<string> questIds = QuestProvider.GetActiveQuests();
            
            for (int i = 0; i < questIds.Count; ++i)
            {
                string questId = questIds[i];
                GameOverQuestProgressModel.QuestProgressInfo questUpdate = new GameOverQuestProgressModel.QuestProgressInfo
                {
                    QuestId = questId,
                    Progress = QuestProgressUtils.GetTotalQuestProgress(questId),
                    State = QuestProgressUtils.GetUpdatedProgressionState(questId),
                    QuestReward = QuestProvider.GetQuestReward(questId),
                    HeroIdIfHeroQuest = QuestProgressUtils.GetTargetHero(questId),
                };

                questProgressList.Add(questUpdate);
            } 
        }
    }
}
