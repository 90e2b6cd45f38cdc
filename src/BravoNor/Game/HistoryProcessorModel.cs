/*
 * Holds, for HistoryProcessor, the history cursor, the records already handled and a pause flag.
 * When processing resumes after a pause, it runs the listeners registered with
 * RegisterResumedSignal.
 */
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Engine;

namespace BravoNor.Game
{
    public class HistoryProcessorModel
    {
        public int CurrentPositionInHistory;
        public int CurrentTurnInHistory;

        private readonly Signal ModelResumedSignal = new Signal();
        public List<Record> ProcessedRecords = new List<Record>();
        /// <summary>
        /// Starts true, so processing runs until Pause is first called.
        /// </summary>
        private bool CanRun = true;

        public void RegisterResumedSignal(Action action)
        {
            ModelResumedSignal.AddListener(action);
        }

        public bool IsRecordProcessed(Record record)
        {
            // A linear search through the list using Record equality, so the cost grows with the
            // number of processed records.
            return ProcessedRecords.Contains(record);
        }

        public void MarkRecordAsProcessed(Record record)
        {
            ProcessedRecords.Add(record);
        }

        public void MarkRecordAsProcessed<T>(List<T> records) where T : Record
        {
            foreach (var record in records)
            {
                ProcessedRecords.Add(record);
            }
        }

        public void Pause()
        {
            CanRun = false;
        }

        public void Resume()
        {
            // Resume dispatches only on a change from paused to running; calling it while already
            // running notifies nobody.
            if (CanRun)
            {
                return;
            }
            CanRun = true;
            NotifyResume();
        }

        private void NotifyResume()
        {
            ModelResumedSignal.Dispatch();
        }

        public bool CanProcess()
        {
            return CanRun;
        }
    }
}
