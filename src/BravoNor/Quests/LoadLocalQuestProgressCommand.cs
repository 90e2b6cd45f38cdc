/*
 * Loads the saved quest progress and the saved delta from their local persisters, creating empty
 * ones where none exist. Each result goes to its in-memory holder, and later commands read it from
 * there.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public class LoadLocalQuestProgressCommand : HeroesCommand
    {
        [Inject]
        public QuestProgressHolder QuestProgressHolder {private get; set;}   
        [Inject]
        public LocalQuestProgressPersister LocalQuestProgressPersister {private get; set;}
        [Inject]
        public QuestProgressDeltaHolder QuestProgressDeltaHolder {private get; set;}        
        [Inject]
        public LocalQuestProgressDeltaPersister LocalQuestProgressDeltaPersister {private get; set;}
        
        public override void Execute()
        {
            QuestProgress questProgress = LocalQuestProgressPersister.LoadOrCreate();
            QuestProgressHolder.SetProgress(questProgress);
            // The delta is kept apart from full progress. The sync command takes the delta as its
            // next batch and then clears it.
            QuestProgress questProgressDelta = LocalQuestProgressDeltaPersister.LoadOrCreate();
            QuestProgressDeltaHolder.SetProgress(questProgressDelta);
        }        
    }
}
