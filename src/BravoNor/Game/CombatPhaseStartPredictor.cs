/*
 * Handles a combat phase start record during prediction. It passes the record to the shared record
 * processor, then blocks the history model for the play, and reports the record as processed.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    public class CombatPhaseStartPredictor : PredictiveHistoryProcessor
    {
        private readonly GamePredictionHistoryModel HistoryModel;
        private readonly CombatPhaseStartRecordProcessor Processor;

        public CombatPhaseStartPredictor(GamePredictionHistoryModel historyModel, CombatPhaseStartRecordProcessor processor)
        {
            HistoryModel = historyModel;
            Processor = processor;
        }

        public bool TryProcess(Record record, Play play)
        {
            // The cast throws InvalidCastException for any other record type, so only combat phase
            // start records may be routed here.
            var combatPhaseStartRecord = (CombatPhaseStartRecord) record;
            Processor.ProcessCombatPhaseStartRecord(combatPhaseStartRecord);
            HistoryModel.BlockFor(play);
            return true;
        }
    }
}
