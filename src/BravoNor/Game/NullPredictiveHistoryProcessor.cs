/*
 * Predictive history processor that ignores every record and play and always returns false.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public class NullPredictiveHistoryProcessor : PredictiveHistoryProcessor
    {
        public bool TryProcess(Record record, Play play)
        {
            return false;
        }
    }
}
