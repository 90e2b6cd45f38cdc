/*
 * Forwards one quest progress event to QuestProgressRecorder; the quest and event ids come from
 * the injected QuestEventConfig and the amount from the injected int.
 */
using BravoNor.Application;

namespace BravoNor.Quests
{
    public class RecordQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public QuestEventConfig QuestEventConfig { private get; set; }
        [Inject]
        public int Progress { private get; set; }
        [Inject]
        public QuestProgressRecorder QuestProgressRecorder { private get; set; }

        public override void Execute()
        {
            QuestProgressRecorder.RecordQuestProgress(QuestEventConfig.QuestId, QuestEventConfig.EventId, Progress);
        }
    }
}
