/*
 * After a game, records one entry per active quest into the game-over model's new-progress list,
 * capturing total progress, state, reward and target hero. These entries are compared against
 * those stored by the initial snapshot. This command only appends. The initial snapshot is what
 * empties both lists, so it must run first for the list to hold only this game's entries.
 */
using strange.extensions.command.impl;
using System.Collections.Generic;

namespace BravoNor.Quests
{
    public class SnapshotFinalQuestProgressCommand : Command
    {
        [Inject]
        public GameOverQuestProgressModel GameOverQuestProgressModel { private get; set; }
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }

        public override void Execute()
        {
            // Calling this twice without the initial snapshot in between gives two entries per
            // quest.
            RecordCurrentQuestProgressIntoList(GameOverQuestProgressModel.NewQuestProgress);
        }

        private void RecordCurrentQuestProgressIntoList(List<GameOverQuestProgressModel.QuestProgressInfo> questProgressList)
        {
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
