using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public interface PredictiveHistoryProcessor
    {
        /// <summary>
        /// Returns false when the record was not handled predictively, so the caller can fall back
        /// to normal processing.
        /// </summary>
        bool TryProcess(Record record, Play play);
    }
}
