/*
 * Times one UI behavior at a time and reports it as a telemetry event. StartTracking records the
 * source and type and restarts the stopwatch. A focus loss folds the elapsed time into a persisted
 * record, and a focus gain restarts the stopwatch, so time spent away is left out. CompleteEvent
 * adds the live interval to the stored total and dispatches the report. Initialize loads the saved
 * record, reports any positive total an earlier run left in it, then writes a fresh record.
 */
using Channels = BravoNor.Engine.LogChannels;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Utilities;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorProgressTracker
    {
        [Inject] public Stopwatch Stopwatch { private get; set; }
        [Inject] public UIBehaviorProgressPersister UIBehaviorProgressPersister { private get; set; }
        [Inject] public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }
        [Inject] public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// In-memory copy of the persisted record. Its time total holds only the intervals already
        /// closed by a focus loss.
        /// </summary>
        private UIBehaviorProgressPersistence UIBehaviorPersistence;
        /// <summary>
        /// True from StartTracking until a resetting CompleteEvent. The focus handlers and
        /// HandleClosedStore do nothing while it is false.
        /// </summary>
        private bool IsTracking;

        public void Initialize()
        {
            UIBehaviorPersistence = UIBehaviorProgressPersister.LoadOrCreate();

            // IsTracking is never true before StartTracking, so this check relies on the saved
            // record alone.
            if (HasPendingDataToReport() && UIBehaviorPersistence.UIBehaviorType != (int)UIBehaviorType.InvalidType)
            {
                SendCopernicusEvent(
                    (UIBehaviorEntrySource)UIBehaviorPersistence.UIBehaviorEntrySource,
                    (UIBehaviorType)UIBehaviorPersistence.UIBehaviorType,
                    null,
                    UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent);
                IsTracking = false;
            }

            // Runs whether or not anything was reported, so the same saved total is not sent again
            // on the next launch.
            ResetProgress();
        }

        private void ResetProgress()
        {
            UIBehaviorPersistence = new UIBehaviorProgressPersistence();
            // Restarts the interval that GetElapsedTime measures, so a new record starts from zero
            // time.
            Stopwatch.SnapshotTime();
            UIBehaviorProgressPersister.Write(UIBehaviorPersistence);
        }

        public void HandleFocusLost()
        {
            if (!HasUIBehaviorProgressData() || !IsTracking)
            {
                return;
            }

            StoreCurrentProgress();
        }

        public void HandleFocusGained()
        {
            if (!IsTracking)
            {
                return;
            }

            Stopwatch.SnapshotTime();
        }

        public void HandleClosedStore()
        {
            if (IsTracking)
            {
                CompleteEvent("CloseButtonPressed", true);
            }
        }

        public void StartTracking(UIBehaviorEntrySource entrySource, UIBehaviorType type)
        {
            // ResetProgress writes the new record before the source and type are set here, so
            // these reach disk only when a later focus loss stores progress.
            ResetProgress();
            UIBehaviorPersistence.UIBehaviorEntrySource = (int)entrySource;
            UIBehaviorPersistence.UIBehaviorType = (int)type;
            IsTracking = true;
        }

        public virtual void CompleteEvent(string subtype, bool resetTracker)
        {
            if (UIBehaviorPersistence != null)
            {
                // For example, a stored 4000 plus a scaled elapsed value of 2500.7 gives 6500,
                // because the cast truncates before the addition.
                var totalTimeElapsed = (int)(Stopwatch.GetElapsedTime() * InputConstants.SecondsToMillisecondsConversion) + UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent;
                SendCopernicusEvent(
                    (UIBehaviorEntrySource)UIBehaviorPersistence.UIBehaviorEntrySource,
                    (UIBehaviorType)UIBehaviorPersistence.UIBehaviorType,
                    subtype,
                    totalTimeElapsed);
            }
            else
            {
                ChannelLogger.LogError(Channels.METRICS, "UIBehaviorPersistence is null, which should never happen.");
            }

            // Without a reset, tracking continues with the stopwatch and stored total kept, so a
            // later CompleteEvent reports the full time again rather than only the new part.
            if (resetTracker)
            {
                ResetProgress();
                IsTracking = false;
            }
        }

        private bool HasUIBehaviorProgressData()
        {
            return UIBehaviorPersistence != null;
        }

        private void StoreCurrentProgress()
        {
            UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent += (int)(Stopwatch.GetElapsedTime() * InputConstants.SecondsToMillisecondsConversion);
            UIBehaviorProgressPersister.Write(UIBehaviorPersistence);
        }

        private void SendCopernicusEvent(UIBehaviorEntrySource entrySource, UIBehaviorType type, string subtype, int timeEngaged)
        {
            var pveDeckComposition = new CopernicusUIBehaviorEvent()
            {
                EntrySource = entrySource,
                Type = type,
                Subtype = subtype,
                TimeEngaged = timeEngaged,
            };

            ReportUIBehaviorTelemetrySignal.Dispatch(pveDeckComposition);
        }

        /// <summary>
        /// A record with zero stored time counts as nothing pending, even if a type was set.
        /// </summary>
        private bool HasPendingDataToReport()
        {
            return HasUIBehaviorProgressData()
                   && UIBehaviorPersistence.TimeSpentSoFarOnCurrentEvent > 0;
        }
    }
}
