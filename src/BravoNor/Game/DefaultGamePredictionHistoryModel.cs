/*
 * Keeps track of which history records have already been handled, and whether prediction is paused
 * for one play. Records are matched through their CompareTo method rather than by reference, so
 * IsProcessed and ClearProcessState find any equivalent stored record. Only one blocking play is
 * held at a time. BlockFor replaces any earlier one, and UnblockFor clears it only when given that
 * same play.
 */
using System.Collections.Generic;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class DefaultGamePredictionHistoryModel : GamePredictionHistoryModel
    {
        private Play BlockingPlay;

        /// <summary>
        /// Duplicates are allowed because MarkAsProcessed adds without checking, and
        /// ClearProcessState removes only the first matching entry.
        /// </summary>
        private readonly List<Record> ProcessedRecords = new List<Record>();

        public void MarkAsProcessed(Record record)
        {
            ProcessedRecords.Add(record);
        }

        public bool IsProcessed(Record record)
        {
            Record processedRecord = FindProcessedRecord(record);
            return null != processedRecord;
        }

        public void ClearProcessState(Record record)
        {
            Record processedRecord = FindProcessedRecord(record);
            if (processedRecord != null)
            {
                ProcessedRecords.Remove(processedRecord);
            }
        }

        /// <summary>
        /// Scans in insertion order and returns the first stored record whose CompareTo reports a
        /// match, or null when none does.
        /// </summary>
        private Record FindProcessedRecord(Record record)
        {
            foreach (var processed in ProcessedRecords)
            {
                if (processed.CompareTo(record))
                {
                    return processed;
                }
            }

            return null;
        }

        public void BlockFor(Play play)
        {
            BlockingPlay = play;
        }

        public void UnblockFor(Play play)
        {
            // Unblocking with any other play leaves the current block in place.
            if (BlockingPlay == play)
            {
                BlockingPlay = null;
            }
        }

        public bool IsBlocked { get { return BlockingPlay != null; } }
    }
}
