using BravoNor.Application;

namespace BravoNor.Quests
{
    /// <summary>
    /// Progress for quest events that happen outside a match (crafting, reaching a PvP rank). Each
    /// event of type T in the player's active quests that passes the subclass's clauses records the
    /// increment, through the same signal the in-game quest events use.
    /// </summary>
    public abstract class CheckOutOfGameQuestCommand<T> : HeroesCommand where T : QuestEventConfig
    {
        [Inject]
        public QuestProvider QuestProvider { private get; set; }
        [Inject]
        public QuestDataService QuestDataService { private get; set; }
        [Inject]
        public QuestProgressUtils QuestProgressUtils { private get; set; }
        [Inject]
        public RecordQuestProgressSignal RecordQuestProgressSignal { private get; set; }

        public override void Execute()
        {
            foreach (string questId in QuestProvider.GetActiveQuests())
            {
                if (!QuestProgressUtils.CanProgress(questId))
                {
                    continue;
                }
                foreach (QuestEventConfig questEvent in QuestDataService.GetQuest(questId).QuestEvents)
                {
                    if (questEvent is T && AdditionalClauses(questEvent))
                    {
                        RecordQuestProgressSignal.Dispatch(questEvent, GetQuestIncrement());
                    }
                }
            }
        }

        protected virtual int GetQuestIncrement()
        {
            return 1;
        }

        protected abstract bool AdditionalClauses(QuestEventConfig questEvent);
    }
}
