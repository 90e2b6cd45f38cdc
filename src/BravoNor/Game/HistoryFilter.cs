/*
 * Reads the shared game history list and picks out records from a given start index for callers
 * that walk the history. FilterRecordsByType, FilterRecordsByEffectGroupId and
 * FilterRecordsByAbilityGroupId stop at the first record that breaks their rule, so they return an
 * unbroken run. FilterAssociatedRecords and FindNextUnprocessedAttackRecordFromGroup scan to the
 * end of the list. Entity checks ask the injected entity model first, so EffectEntityUtils is only
 * queried about entities that exist. FindFirstRecordOfType leaves the index of its hit in
 * FoundPositionInHistory for the caller to read afterwards.
 */
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Records;
using UnityEngine;

namespace BravoNor.Game
{
    public class HistoryFilter
    {
        [Inject]
        public History History { private get; set; }

        [Inject]
        public EffectEntityUtils EffectEntityUtils { private get; set; }

        [Inject]
        public EntityModel Entities { private get; set; }

        [Inject]
        public LocalCardChecker LocalCardChecker { private get; set; }

        public virtual List<T> FilterRecordsByType<T>(int startingIndexInHistory) where T : Record
        {
            var filteredRecords = new List<T>();
            var records = History.GetRecords();
            // The loop condition ends the run at the first record that is not a T, so later T
            // records are left out. With records [T, T, other, T] and a start of 0, the result
            // holds the first two. A start at or past Count gives an empty list.
            for (var i = startingIndexInHistory; i < records.Count && records[i] is T; i++)
            {
                var record = (T) records[i];
                filteredRecords.Add(record);
            }
            return filteredRecords;
        }

        /// <summary>
        /// Written only when FindFirstRecordOfType finds a match; after a null return it still
        /// holds the index of the previous hit.
        /// </summary>
        public virtual int FoundPositionInHistory { get; private set; }

        public virtual T FindFirstRecordOfType<T>(int startingIndexInHistory) where T : Record
        {
            var i = startingIndexInHistory;
            var records = History.GetRecords();
            for (; i < records.Count; i++)
            {
                if (records[i] is T)
                {
                    FoundPositionInHistory = i;
                    return (T) records[i];
                }
            }
            return null;
        }

        public virtual List<Record> FilterRecordsByEffectGroupId(int effectGroupId, int startingIndex)
        {
            var filteredRecords = new List<Record>();
            var records = History.GetRecords();
            for (var i = startingIndex; i < records.Count; i++)
            {
                var record = records[i];
                int effectRecordGroupId = record.GetInt(RecordKey.EffectGroupId);
                // Stops at the first record with another group id, so only the unbroken run from
                // startingIndex is returned. The list is empty when the record at startingIndex is
                // already in another group or the start is past the end.
                if (effectRecordGroupId != effectGroupId)
                {
                    break;
                }
                filteredRecords.Add(record);
            }
            return filteredRecords;
        }

        public virtual List<Record> FilterRecordsByAbilityGroupId(int sourceCardId, int startingIndex, int abilityGroupId)
        {
            var filteredRecords = new List<Record>();
            var records = History.GetRecords();

            for (var i = startingIndex; i < records.Count; i++)
            {
                var record = records[i];
                // Records whose effect entity id is -1 are passed over without ending the run.
                var recordEffectEntityId = record.GetEntityId(RecordKey.EffectEntityId);
                if (recordEffectEntityId == -1)
                {
                    continue;
                }

                // Continuous-effect records are also skipped rather than ending the run, so they
                // may sit between the records of the ability being collected.
                var isContinuousEffect = IsContinuousEffect(recordEffectEntityId);
                if (isContinuousEffect)
                {
                    continue;
                }

                var recordSourceCardId = record.GetEntityId(RecordKey.SourceId);
                // The run ends at the first counted record that comes from another source card.
                if (sourceCardId != recordSourceCardId)
                {
                    break;
                }

                // Returns false when the entity no longer exists, so records of removed effect
                // entities are kept rather than ending the run.
                var isDifferentAbilityGroup = IsDifferentAbilityGroup(recordEffectEntityId, abilityGroupId);
                if (isDifferentAbilityGroup)
                {
                    break;
                }

                // A second start of an ability already in the run begins its next firing, so
                // collection stops before that record.
                var isRecurringAbilityStart = IsRecurringAbilityStart(record, filteredRecords);
                if (isRecurringAbilityStart)
                {
                    break;
                }

                filteredRecords.Add(record);
            }
            return filteredRecords;
        }

        private bool IsRecurringAbilityStart(Record abilityStartRecord, IEnumerable<Record> recordList)
        {
            // Only triggered and redirect ability start records can begin a new firing; any other
            // record type is never treated as recurring.
            if (!(abilityStartRecord is TriggeredAbilityStartRecord) && !(abilityStartRecord is RedirectAbilityStartRecord))
            {
                return false;
            }
            var abilityStartRecordEntityId = abilityStartRecord.GetEntityId(RecordKey.EffectEntityId);
            foreach (var record in recordList)
            {
                var recordEntityId = record.GetEntityId(RecordKey.EffectEntityId);
                if (abilityStartRecordEntityId == recordEntityId)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual Record GetNextRecord(int currentIndex)
        {
            var records = History.GetRecords();
            var nextIndex = currentIndex + 1;
            // Null when currentIndex is the last index or beyond. With 5 records, currentIndex 4
            // gives nextIndex 5 and returns null.
            if (records.Count <= nextIndex)
            {
                return null;
            }
            return records[currentIndex + 1];
        }

        public virtual List<EffectRecord> FilterAssociatedRecords(EffectRecord sourceRecord, int startIndex = 0)
        {
            var filteredRecords = new List<EffectRecord>();
            var records = History.GetRecords();
            // Scans every record from startIndex to the end, not just an unbroken run.
            // sourceRecord itself is included when it lies in that range, since it matches its own
            // group and source.
            for (var i = startIndex; i < records.Count; i++)
            {
                if (IsAssociated(sourceRecord, records[i]))
                {
                    filteredRecords.Add((EffectRecord) records[i]);
                }
            }
            return filteredRecords;
        }

        private bool IsAssociated(EffectRecord sourceRecord, Record record)
        {
            var effectRecord = record as EffectRecord;
            if (effectRecord == null)
            {
                return false;
            }
            // A match needs both the same effect group id and the same source id; records that are
            // not EffectRecords never match.
            return effectRecord.EffectGroupId == sourceRecord.EffectGroupId && effectRecord.SourceId == sourceRecord.SourceId;
        }

        public virtual EffectRecord FindNextUnprocessedAttackRecordFromGroup(EffectRecord sourceRecord, HistoryProcessorModel model, int startIndex)
        {
            var i = startIndex;
            // The side of the source card is read once. Each candidate must come from a card on
            // the same side, local or not, though its source id may differ.
            var wasLocal = LocalCardChecker.IsCardLocal(sourceRecord.SourceId);
            var records = History.GetRecords();
            for (; i < records.Count; i++)
            {
                var effectRecord = records[i] as EffectRecord;
                if (effectRecord == null)
                {
                    continue;
                }

                var sameGroup = effectRecord.EffectGroupId == sourceRecord.EffectGroupId;
                // Records already in the model's processed list are passed over, so once the model
                // marks a result, the same call returns the next one.
                var notProcessed = !model.IsRecordProcessed(effectRecord);
                if (sameGroup && notProcessed && IsSameSide(effectRecord, wasLocal))
                {
                    return effectRecord;
                }
            }
            return null;
        }

        private bool IsSameSide(EffectRecord effectRecord, bool isLocal)
        {
            return LocalCardChecker.IsCardLocal(effectRecord.SourceId) == isLocal;
        }

        private bool IsDifferentAbilityGroup(int recordEffectEntityId, int abilityGroupId)
        {
            // The existence check comes first so that EffectEntityUtils is never asked about an id
            // the entity model does not hold.
            return Entities.EntityExists(recordEffectEntityId) && !(EffectEntityUtils.GetAbilityGroupId(recordEffectEntityId) == abilityGroupId);
        }

        private bool IsContinuousEffect(int recordEffectEntityId)
        {
            return Entities.EntityExists(recordEffectEntityId) && EffectEntityUtils.IsContinuousEffect(recordEffectEntityId);
        }
    }
}
