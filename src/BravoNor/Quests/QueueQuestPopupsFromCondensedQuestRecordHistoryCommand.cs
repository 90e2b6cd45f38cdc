/*
 * Turns the quest progress record history into quest popups. The command takes every record from
 * the shared QuestProgressRecordHistory, has QuestProgressRecordHistoryProcessor condense them,
 * and builds one popup config per condensed record. It queues only the configs whose hero or
 * non-hero kind is enabled in the injected params. The popup type comes from each record's final
 * state, and hero quests also get chain progress looked up from the hero's quest chain.
 */
using System.Collections.Generic;
using BravoNor.Game;
using static BravoNor.Engine.Data.QuestProgression;

namespace BravoNor.Quests
{
    /// <summary>
    /// Dispatched with the signal below; both flags false queues nothing, and both true queues
    /// every condensed record.
    /// </summary>
    public class QueuePopupsFromRecordHistoryParams
    {
        public bool QueueHeroQuests;
        public bool QueueNonHeroQuests;
    }
    
    public class QueueQuestPopupsFromCondensedQuestRecordHistorySignal : strange.extensions.signal.impl.Signal<QueuePopupsFromRecordHistoryParams>
    {
    }
    
    public class QueueQuestPopupsFromCondensedQuestRecordHistoryCommand : strange.extensions.command.impl.Command
    {
        [Inject] public QueuePopupsFromRecordHistoryParams Params { private get; set; }
        [Inject] public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }
        [Inject] public QuestProgressRecordHistoryProcessor QuestProgressRecordHistoryProcessor { private get; set; }
        [Inject] public QuestPopupQueue QuestPopupQueue { private get; set; }
        [Inject] public IHeroQuestChainDataService HeroQuestChainDataService { private get; set; }
 
        public override void Execute()
        {
            List<QuestProgressRecord> allRecords = QuestProgressRecordHistory.GetRecordList();
            // Only the condensed list is iterated; allRecords serves just as the processor's
            // input.
            List<QuestProgressRecord> condensedRecords = QuestProgressRecordHistoryProcessor.GenerateCondensedRecordList(allRecords);
            foreach (QuestProgressRecord progressRecord in condensedRecords)
            {
                // A record counts as a hero quest when it names a hero; a null or empty hero id
                // means a regular quest.
                bool isHeroQuest = !string.IsNullOrEmpty(progressRecord.HeroIdIfHeroQuest);
                // TapToContinue is always true, chain progress is always built with InProgress
                // status and is null for non-hero quests, and the progress amounts and reward are
                // copied from the record.
                QuestPopupConfig config = new QuestPopupConfig
                {
                    QuestId = progressRecord.QuestId,
                    QuestPopupType = GetPopupType(progressRecord.FinalState, isHeroQuest),
                    TapToContinue = true,
                    HeroQuestChainProgress = isHeroQuest ? GenerateHeroQuestChainProgress(progressRecord.HeroIdIfHeroQuest, progressRecord.QuestId, QuestChainStatus.InProgress) : null,
                    InitialProgress = progressRecord.InitialProgressAmount,
                    FinalProgress = progressRecord.FinalProgressAmount,
                    GoalProgress = progressRecord.TotalProgressRequiredToComplete,
                    Reward = progressRecord.QuestReward
                };

                // The config is built for every record but queued only when its kind matches a
                // flag; for example, a hero record with QueueHeroQuests false is skipped.
                if ((isHeroQuest && Params.QueueHeroQuests) ||
                    (!isHeroQuest && Params.QueueNonHeroQuests))
                {
                    QuestPopupQueue.QueuePopup(config);
                }
            }
        }
        
        /// <summary>
        /// Maps Invalidated (the quest that replaces it), NotStarted or InProgress to New, and UnTurnedIn
        /// or Redeemed to Completed, using the hero variant for hero quests. Any other state gives
        /// Invalid.
        /// </summary>
        private QuestPopupTypeViewArg.QuestPopupType GetPopupType(ProgressionState finalState, bool isHeroQuest)
        {
            switch (finalState)
            {
                case ProgressionState.Invalidated:
                    return isHeroQuest ? QuestPopupTypeViewArg.QuestPopupType.HeroNew : QuestPopupTypeViewArg.QuestPopupType.New;
                case ProgressionState.NotStarted:
                case ProgressionState.InProgress:
                    return isHeroQuest ? QuestPopupTypeViewArg.QuestPopupType.HeroNew : QuestPopupTypeViewArg.QuestPopupType.New;
                case ProgressionState.UnTurnedIn:
                case ProgressionState.Redeemed:
                    return isHeroQuest ? QuestPopupTypeViewArg.QuestPopupType.HeroCompleted : QuestPopupTypeViewArg.QuestPopupType.Completed;
                default:
                    return QuestPopupTypeViewArg.QuestPopupType.Invalid;
            }
        }

        private HeroQuestChainProgress GenerateHeroQuestChainProgress(string heroId, string questId, QuestChainStatus currentStatus)
        {
            // Chain position comes from the hero's chain list: with three entries and the quest in
            // the second, CurrentQuestIndex is 1 and TotalQuestsInChain is 3.
            List<QuestChainJson> heroQuestChain = HeroQuestChainDataService.GetDataForHero(heroId);
            int totalQuestsInChain = heroQuestChain.Count;
            // FindIndex gives -1 when the quest is not in the chain, and that -1 is passed on
            // unchanged.
            int currentQuestIndex = heroQuestChain.FindIndex(arg => arg.Id == questId);
            string overviewText = string.Empty;
            // The overview key is taken from the first chain entry; an empty chain leaves it empty
            // and the total at 0.
            if (heroQuestChain.Count > 0)
            {
                overviewText = heroQuestChain[0].OverviewLocKey;
            }

            HeroQuestChainProgress heroProgress = new HeroQuestChainProgress
            {
                HeroId = heroId,
                ChainProgressStatus = currentStatus,
                CurrentQuestIndex = currentQuestIndex,
                TotalQuestsInChain = totalQuestsInChain,
                CurrentQuestId = questId,
                OverviewLocKey = overviewText
            };

            return heroProgress;
        }
    }
}
