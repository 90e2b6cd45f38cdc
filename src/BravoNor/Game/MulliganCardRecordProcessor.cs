/*
 * Handles a mulligan record by pairing it with the draw record and the return-to-deck record found
 * from the current history position. The history processor is paused while the drawn card loads.
 * PostProcessRecord then queues an ally or opponent mulligan animation, and the processor resumes
 * only when that animation dispatches CompleteSignal. ProcessorData carries the player and card
 * ids from the first step to the callback.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class MulliganCardRecordProcessor
    {
        [Inject]
        public HistoryFilter HistoryFilter { private get; set; }

        [Inject]
        public EffectAnimationFactory AnimationFactory { private get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { private get; set; }

        [Inject]
        public HistoryProcessorModel HistoryProcessorModel { private get; set; }

        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }


        /// <summary>
        /// Passed through the load task as an object, so PostProcessRecord must unbox it as this
        /// exact type.
        /// </summary>
        public struct ProcessorData
        {
            public readonly int PlayerId;
            public readonly int DrawnCardId;
            public readonly int ReturnedCardId;

            public ProcessorData(int playerId, int drawnCardId, int returnedCardId)
            {
                PlayerId = playerId;
                DrawnCardId = drawnCardId;
                ReturnedCardId = returnedCardId;
            }
        }

        public void ProcessRecord(MulliganCardRecord record)
        {
            int currentIndex = HistoryProcessorModel.CurrentPositionInHistory;
            // Both searches start from the current position in history.
            DrawCardRecord drawRecord = HistoryFilter.FindFirstRecordOfType<DrawCardRecord>(currentIndex);
            CardReturnedToPlayersDeckRecord returnedRecord = HistoryFilter.FindFirstRecordOfType<CardReturnedToPlayersDeckRecord>(currentIndex);

            // Read data
            int actingPlayerId = record.GetValue<int>(RecordKey.PlayerId, -1);
            // The acting player id read above falls back to -1 when the record has no PlayerId
            // entry.
            CardIdData drawnCard = drawRecord.Card;
            int returnedCardId = returnedRecord.CardId;

            // Mark records as processed
            HistoryProcessorModel.MarkRecordAsProcessed(drawRecord);
            // Both partner records are marked as processed here, since their data is carried by
            // this mulligan's animation.
            HistoryProcessorModel.MarkRecordAsProcessed(returnedRecord);

            // Load cards
            ProcessorData data = new ProcessorData(actingPlayerId, drawnCard.EntityId, returnedCardId);
            LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardTask(drawnCard, PostProcessRecord, data);
            // Pause is called before Start, so the processor is already paused even if the task
            // calls back at once.
            HistoryProcessorModel.Pause();
            task.Start();
        }

        public void PostProcessRecord(object data)
        {
            ProcessorData typedData = (ProcessorData) data;
            bool localPlayerDraws = GameModel.IsLocalPlayer(typedData.PlayerId);

            // The local player gets the ally animation and anyone else the opponent one; both are
            // set up through MulliganCardAnimation's SetCardSwap.
            MulliganCardAnimation mulliganCardAnimation =  localPlayerDraws ?
                (MulliganCardAnimation) AnimationFactory.CreateEffectAnimation<AllyMulliganCardAnimation>() :
                AnimationFactory.CreateEffectAnimation<OpponentMulliganCardAnimation>();
            mulliganCardAnimation.SetCardSwap(typedData.DrawnCardId, typedData.ReturnedCardId);

            EffectAnimation animation = (EffectAnimation)mulliganCardAnimation;
            // The listener is added before queueing, so the resume is in place before the
            // animation can complete.
            animation.CompleteSignal.AddListener(ResumeProcessorModel);
            AnimationQueue.AddAnimation(animation);
        }

        private void ResumeProcessorModel(EffectAnimation animation)
        {
            HistoryProcessorModel.Resume();
        }
    }
}
