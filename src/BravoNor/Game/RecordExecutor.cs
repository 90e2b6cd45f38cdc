/*
 * Runs a single engine Record, one call per record.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public interface RecordExecutor
    {
        void Execute(Record record);
    }
}
