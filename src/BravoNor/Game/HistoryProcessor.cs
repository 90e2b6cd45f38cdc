/*
 * Replays the shared history list in order, handing each new record to the injected RecordExecutor
 * and noting it in HistoryProcessorModel. The model holds the cursor and the processed list
 * between calls. ProcessHistory listens for the model's resume signal, so a pause raised during
 * execution stops the loop and a later Resume carries on from the same cursor. Records already
 * handled by prediction are marked processed but not executed.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class HistoryProcessor
    {
        [Inject]
        public HistoryProcessorModel Model { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public RecordExecutor SignalRecordExecutor { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public Engine.Utilities.EntityStringFormatter Formatter { private get; set; }

        [Inject]
        public GamePredictionHistoryModel PredictionHistoryModel { private get; set; }

        [PostConstruct]
        public void RegisterForModelUpdates()
        {
            Model.RegisterResumedSignal(ProcessHistory);
        }

        public void ProcessHistory()
        {
            if (Model.CanProcess())
            {
                var records = History.GetRecords();
                ProcessRecords(records);
            }
        }

        private void ProcessRecords(System.Collections.Generic.IList<Record> records)
        {
            // The cursor is not advanced after a pause, so on resume the same record is visited
            // and logged again. By then it is marked processed, so it is skipped and the cursor
            // moves on.
            while (Model.CurrentPositionInHistory < records.Count)
            {
                var record = GetNextRecord(records);
                // A predicted record is marked processed and its prediction state cleared, but it
                // is never sent to the executor.
                if (TryProcessPredictedRecord(record))
                {
                    // do nothing
                }
                else if (!Model.IsRecordProcessed(record))
                {
                    ProcessRecord(record);
                    // The executor may pause the model while it handles a record; returning here
                    // leaves the remaining records for the resumed call.
                    if (!Model.CanProcess())
                    {
                        return;
                    }
                }
                Model.CurrentPositionInHistory++;
            }
        }

        private void ProcessRecord(Record record)
        {
            SignalRecordExecutor.Execute(record);
            Model.MarkRecordAsProcessed(record);
        }

        private Record GetNextRecord(System.Collections.Generic.IList<Record> records)
        {
            var record = records[Model.CurrentPositionInHistory];
            LogRecord(record);
            return record;
        }

        private bool TryProcessPredictedRecord(Record record)
        {
            if (WasPredicted(record))
            {
                Model.MarkRecordAsProcessed(record);
                PredictionHistoryModel.ClearProcessState(record);
                return true;
            }
            return false;
        }

        private bool WasPredicted(Record record)
        {
            return PredictionHistoryModel.IsProcessed(record);
        }

        private void LogRecord(Record record)
        {
            ChannelLogger.LogDebug("RECS", () => record.ToDebugString(Formatter));
        }
    }
}
