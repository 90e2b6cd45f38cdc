/*
 * Implements a predictive history step that blocks the history model for the given play and leaves
 * the record itself unhandled.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class BlockingPredictor : PredictiveHistoryProcessor
    {
        private readonly GamePredictionHistoryModel HistoryModel;

        public BlockingPredictor(GamePredictionHistoryModel historyModel)
        {
            HistoryModel = historyModel;
        }

        public bool TryProcess(Record record, Play play)
        {
            HistoryModel.BlockFor(play);
            // False marks the record as not processed here; the block on the play is the only
            // effect.
            return false;
        }
    }
}
