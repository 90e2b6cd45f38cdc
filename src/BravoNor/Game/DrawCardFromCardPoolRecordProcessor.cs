/*
 * Turns draw records found in the game history into queued draw animations. Both entry points
 * collect DrawCardRecords through the history filter and mark each one processed in the history
 * model. They then find which cards need loading and pause history processing while a load task
 * runs. The task's callback builds a DrawAllCardsAnimation, queues it and resumes history. For a
 * whole hand, the callback picks the mulligan-style or direct-to-hand animation depending on
 * whether a mulligan-phase-start record is found from the current history position.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Pairs the drawing player's id with the draw records, and travels as the untyped data object
    /// through the load task to PostProcessDrawHandRecord.
    /// </summary>
    public class DrawHandData
    {
        public int PlayerId;
        public List<DrawCardRecord> Records;

        public DrawHandData(int playerId, List<DrawCardRecord> records)
        {
            PlayerId = playerId;
            Records = records;
        }
    }

    public class DrawCardRecordProcessor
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
        public HistoryCreatedCardFinder CreatedCardFinder { private get; set; }

        [Inject]
        public LoadCardsTaskFactory LoadCardsTaskFactory { private get; set; }

        [Inject]
        public DrawAllCardAnimationFactory DrawAllCardAnimationFactory { private get; set; }

        public virtual void ProcessDrawCardRecord(DrawCardRecord dcr)
        {
            int currentPosition = HistoryProcessorModel.CurrentPositionInHistory;
            // Collects draw records starting at the current history position, whereas
            // CreateDrawHandData starts one position later.
            List<DrawCardRecord> drawCardRecords = HistoryFilter.FilterRecordsByType<DrawCardRecord>(currentPosition);

            MarkRecordsAsProcessed(drawCardRecords);
            var cardIdDatas = CreatedCardFinder.FindCardsToLoad(drawCardRecords);

            LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardsTask(cardIdDatas, PostProcessDrawCardRecord, drawCardRecords);
            // Pause comes before Start, so if the task calls back at once, its Resume follows the
            // Pause rather than coming before it.
            HistoryProcessorModel.Pause();
            task.Start();
        }

        public void PostProcessDrawCardRecord(object data)
        {
            // The cast depends on ProcessDrawCardRecord having passed this same list as the task
            // data; any other type throws InvalidCastException.
            List<DrawCardRecord> drawCardRecords = (List<DrawCardRecord>)data;

            DrawAllCardsAnimation animation = DrawAllCardAnimationFactory.BuildAnimationFromRecordList(drawCardRecords, DrawAnimationType.DirectlyToHand);
            AnimationQueue.AddAnimation(animation);

            HistoryProcessorModel.Resume();
        }

        public virtual void ProcessDrawHandRecord(DrawPlayerHandRecord drawPlayerHandRecord)
        {
            var drawHandData = CreateDrawHandData(drawPlayerHandRecord);

            MarkRecordsAsProcessed(drawHandData.Records);
            var cardIdDatas = CreatedCardFinder.FindCardsToLoad(drawHandData.Records);
            // When no cards need loading, nothing is queued and history is not paused, so no hand
            // animation plays for this record.
            if (cardIdDatas.Count > 0) {
                LoadCardsTask task = LoadCardsTaskFactory.CreateLoadCardsTask(cardIdDatas, PostProcessDrawHandRecord, drawHandData);
                HistoryProcessorModel.Pause();
                task.Start();
            }
        }

        private DrawHandData CreateDrawHandData(Record drawPlayerHandRecord)
        {
            int currentPositition = HistoryProcessorModel.CurrentPositionInHistory;
            // The search starts one past the current position, not at it as in
            // ProcessDrawCardRecord.
            var drawCardRecords = HistoryFilter.FilterRecordsByType<DrawCardRecord>(currentPositition + 1);

            // The player is read from the hand record's TargetId entry.
            var playerId = drawPlayerHandRecord.GetEntityId(RecordKey.TargetId);
            return new DrawHandData(playerId, drawCardRecords);
        }

        public void PostProcessDrawHandRecord(object data)
        {
            DrawHandData drawHandData = (DrawHandData)data;

            int currentPositition = HistoryProcessorModel.CurrentPositionInHistory;
            // Any MulliganPhaseStartRecord found from the current position switches the hand draw
            // to the mulligan animation.
            bool hasMulliganStarted = HistoryFilter.FindFirstRecordOfType<MulliganPhaseStartRecord>(currentPositition) != null;
            if (hasMulliganStarted)
            {
                AddDrawMulliganAnimation(drawHandData);
            }
            else
            {
                AddDrawHandAnimation(drawHandData);
            }

            HistoryProcessorModel.Resume();
        }

        private void AddDrawMulliganAnimation(DrawHandData data)
        {
            DrawAllCardsAnimation drawCardsAnimation = DrawAllCardAnimationFactory.BuildAnimationFromRecordList(data.Records, DrawAnimationType.DrawForMulligan);

            // Only the local player gets StartMulliganAnimation, queued ahead of the draw so it
            // runs first. Other players' cards go straight to the mulligan draw animation.
            if (GameModel.IsLocalPlayer(data.PlayerId))
            {
                StartMulliganAnimation startMulliganAnimation = AnimationFactory.CreateEffectAnimation<StartMulliganAnimation>();
                AnimationQueue.AddAnimation(startMulliganAnimation);
            }

            AnimationQueue.AddAnimation(drawCardsAnimation);
        }

        private void AddDrawHandAnimation(DrawHandData data)
        {
            DrawAllCardsAnimation drawCardsAnimation = DrawAllCardAnimationFactory.BuildAnimationFromRecordList(data.Records, DrawAnimationType.DirectlyToHand);

            AnimationQueue.AddAnimation(drawCardsAnimation);
        }

        /// <summary>
        /// Each record is marked individually in the history model.
        /// </summary>
        private void MarkRecordsAsProcessed(IEnumerable<DrawCardRecord> records)
        {
            foreach (var record in records) {
                HistoryProcessorModel.MarkRecordAsProcessed(record);
            }
        }
    }
}
