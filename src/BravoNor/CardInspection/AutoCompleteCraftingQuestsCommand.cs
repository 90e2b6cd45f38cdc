/*
 * Completes card-crafting quest events for a given card id. The command passes its injected card
 * id to QuestAutoCompleter, which walks every active quest's events. For each craft-specific-card
 * event whose card matches and of which the player owns at least four copies, it records the
 * event's goal as progress, dispatches a completion check for that quest and then runs the quest
 * popup sequence.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Quests;
using strange.extensions.signal.impl;

namespace BravoNor.CardInspection
{
    public class CraftTransactionStartedSignal : Signal<int>
    {
    }

    public class AutoCompleteCraftingQuestsCommand : HeroesCommand
    {
        /// <summary>
        /// Filled by injection and passed unchanged as the context's card id.
        /// </summary>
        [Inject]
        public int CardId { private get; set; }

        [Inject]
        public QuestAutoCompleter QuestAutoCompleter { private get; set; }

        public override void Execute()
        {
            QuestAutoCompleter.AutoCompleteQuests(new AutoCompleteQuestsContext
            {
                CardId = CardId
            });
        }
    }

    public class QuestAutoCompleter
    {
        [Inject]
        public QuestProvider QuestProvider { private get; set; }

        [Inject]
        public QuestDataService QuestDataService { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public QuestProgressRecorder QuestProgressRecorder { private get; set; } 

        [Inject]
        public CheckQuestCompletionSignal CheckQuestCompletionSignal { private get; set; }

        [Inject]
        public QueueQuestPopupsFromCondensedQuestRecordHistorySignal QueueQuestPopupsFromCondensedQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ClearQuestRecordHistorySignal ClearQuestRecordHistorySignal { private get; set; }

        [Inject]
        public ShowQuestPopupsFromQueueSignal ShowQuestPopupsFromQueueSignal { private get; set; }

        [Inject]
        public TurnInPendingQuestsSignal TurnInPendingQuestsSignal { private get; set; }

        public void AutoCompleteQuests(AutoCompleteQuestsContext context)
        {
            // Quests are looked up by the id strings the provider returns. Each quest is handled
            // independently, so one call can advance events in several quests.
            List<string> activeQuests = QuestProvider.GetActiveQuests();
            for (int questIndex = 0; questIndex < activeQuests.Count; questIndex++)
            {
                QuestConfig questData = QuestDataService.GetQuest(activeQuests[questIndex]);

                AutoCompleteQuest(questData, context);
            }
        }

        private void AutoCompleteQuest(QuestConfig questData, AutoCompleteQuestsContext context)
        {
            foreach (QuestEventConfig questEvent in questData.QuestEvents)
            {
                // Only craft-specific-card events are considered; other event kinds become null
                // through the as-cast and are skipped.
                CraftSpecificCardQuestEventConfig craftEventConfig = questEvent as CraftSpecificCardQuestEventConfig;

                if (craftEventConfig != null)
                {
                    AutoCompleteCraftingConfig(craftEventConfig, context.CardId);
                }
            }
        }

        private void AutoCompleteCraftingConfig(CraftSpecificCardQuestEventConfig craftEventConfig, int cardId)
        {
            PlayerInventory localPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();

            int ownedCardCount = PlayerInventoryUtility.GetCardInventoryCount(cardId, localPlayerInventory.Cards);

            // Both tests must pass. Example: the event's card matches, but the player owns 3
            // copies, so nothing happens; with 4 or more copies the event is advanced.
            if (craftEventConfig.CardId != cardId
                || ownedCardCount < 4)
            {
                return;
            }

            // Records the event's whole goal as its progress value.
            int goal = craftEventConfig.GetGoal();
            QuestProgressRecorder.RecordQuestProgress(craftEventConfig.QuestId, craftEventConfig.EventId, goal);

            CheckQuestCompletionSignal.Dispatch(craftEventConfig.QuestId, false);

            // Runs once per matching event, so a card that matches events in two quests triggers
            // the popup sequence twice.
            ShowPopups();
        }

        private void ShowPopups()
        {
            var queuePopupsFromRecordHistoryParams = new QueuePopupsFromRecordHistoryParams
            {
                QueueHeroQuests = true,
                QueueNonHeroQuests = true
            };

            // Order matters here. Popups are queued from the condensed record history before that
            // history is cleared. The queue is then shown, with the turn-in of pending quests
            // passed as the callback.
            QueueQuestPopupsFromCondensedQuestRecordHistorySignal.Dispatch(queuePopupsFromRecordHistoryParams);
            ClearQuestRecordHistorySignal.Dispatch();
            ShowQuestPopupsFromQueueSignal.Dispatch(TurnInPendingQuestsSignal.Dispatch);
        }
    }
}
