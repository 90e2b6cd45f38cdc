/*
 * Defines the predictive history contract, plus a generic version that casts each record to T,
 * runs a supplied action on it and reports the record as processed.
 */
using System;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
    public interface PredictiveHistoryProcessor
    {
        bool TryProcess(Record record, Play play);
    }

    public class PredictiveHistoryProcessor<T> : PredictiveHistoryProcessor where T : Record
    {
        private readonly Action<T> ProcessAction;

        public PredictiveHistoryProcessor(Action<T> processAction)
        {
            ProcessAction = processAction;
        }

        public bool TryProcess(Record record, Play play)
        {
            // Throws InvalidCastException when the record is not a T. The play argument is
            // ignored.
            ProcessAction((T) record);
            return true;
        }
    }
}
