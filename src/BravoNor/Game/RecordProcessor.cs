/*
 * Handles engine records, and ProcessesType lets a caller check a RecordType before passing a
 * record to ProcessRecord.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
    public interface RecordProcessor
    {
        void ProcessRecord(Record record);
        bool ProcessesType(RecordType type);
    }
}
