/*
 * Applies the records that the local game predictor produced for a play, using the processor
 * GamePredictorHistoryProcessorMap gives for each record's type. Each record whose processor
 * succeeds is marked as processed in the history model. Once the model reports a block, the
 * remaining records are skipped. UpdateAfterPlaySyncedWithServer lifts the block for the synced
 * play and, only on that transition, has the predictor copy the current game state.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class GamePredictorHistoryProcessor
    {
        [Inject]
        public GamePredictor Predictor { private get; set; }

        [Inject]
        public GamePredictionHistoryModel HistoryModel { private get; set; }

        [Inject]
        public GamePredictorHistoryProcessorMap ProcessorMap { private get; set; }

        public virtual void ProcessHistory(Play play)
        {
            History history = Predictor.GetBoundInstance<History>();
            IList<Record> records = history.GetRecords();

            foreach (Record record in records)
            {
                // The check comes before each record, so a record that sets the block is still
                // processed but every later one is skipped.
                if (HistoryModel.IsBlocked == true)
                {
                    break;
                }

                ProcessRecord(record, play);
            }

            // The history is emptied whether or not the loop stopped early, so skipped records are
            // dropped rather than kept for a later pass.
            history.RemoveAllRecordsWithoutReturningToPool();
        }
        
        private void ProcessRecord(Record record, Play play)
        {
            PredictiveHistoryProcessor processor = ProcessorMap.GetProcessor(record);
            bool success = processor.TryProcess(record, play);

            if (success)
            {
                HistoryModel.MarkAsProcessed(record);
            }
        }

        public virtual void UpdateAfterPlaySyncedWithServer(Play play)
        {
            bool wasBlocked = HistoryModel.IsBlocked;
            HistoryModel.UnblockFor(play);

            // Both conditions together mean the state copy happens only when this call actually
            // lifted the block. If the block belonged to another play, or there was none, nothing
            // is copied.
            if (wasBlocked == true && HistoryModel.IsBlocked == false)
            {
                Predictor.CopyCurrentGameState();
            }
        }
    }
}
