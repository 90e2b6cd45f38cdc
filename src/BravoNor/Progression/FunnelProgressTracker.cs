/*
 * Tracks how far the player has come through an ordered funnel of events and how long each step
 * takes. Time is counted in two parts: the stopwatch's elapsed time since its last snapshot, plus
 * milliseconds stored in FunnelPersistence. Focus loss moves the elapsed time into storage, and
 * focus gain takes a new snapshot. CompleteEvent sends an event only for a step beyond the last
 * one completed, then clears the stored time and takes a new snapshot. Each of these operations
 * re-reads the record through the persister instead of keeping it in memory.
 */
using BravoNor.Core;
using BravoNor.Engine.Utilities;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class FunnelProgressTracker
    {
        [Inject]
        public Utilities.Stopwatch Stopwatch { private get; set; }

        [Inject]
        public SendCopernicusFunnelEventSignal SendCopernicusFunnelEventSignal { private get; set; }

        [Inject]
        public FunnelProgressPersister FunnelProgressPersister { private get; set; }

        [Inject]
        public IdentityProvider IdentityProvider { private get; set; }

        /// <summary>
        /// Despite the name, nothing is read here. It only starts the stopwatch from now.
        /// </summary>
        public void LoadProgressFromPlayerData()
        {
            Stopwatch.SnapshotTime();
        }

        public void ResetProgress()
        {
            // A new FunnelPersistence carries default values, so writing it clears the last
            // completed event and the stored time.
            FunnelPersistence funnelPersistence = new FunnelPersistence();
            Stopwatch.SnapshotTime();
            FunnelProgressPersister.Write(funnelPersistence);
        }

        /// <summary>
        /// The guards in HandleFocusLost and CompleteEvent rely on this returning false when
        /// LoadOrCreate gives null.
        /// </summary>
        bool HasFunnelData()
        {
            FunnelPersistence funnelPersistence = FunnelProgressPersister.LoadOrCreate();
            return funnelPersistence != null;
        }

        public void HandleFocusGained()
        {
            Stopwatch.SnapshotTime();
        }

        public void HandleFocusLost()
        {
            if (!IdentityProvider.HasIdentity())
            {
                return;
            }

            if (!HasFunnelData())
            {
                // This is to prevent two race conditions. One, the app losing focus moments after starting
                // before a user is even created or consented for copernicus events. And two, the race condition
                // where the app stops/starts between the time where a user is created and the funnel data is persisted.
                return;
            }

            FunnelPersistence funnelPersistence = this.FunnelProgressPersister.LoadOrCreate();
            // Elapsed time is scaled by 1000 and truncated to int before it is added. An elapsed
            // value of 2.3456 adds 2345.
            funnelPersistence.TimeSpentSoFarOnCurrentEvent += (int)(Stopwatch.GetElapsedTime() * 1000);
            this.FunnelProgressPersister.Write(funnelPersistence);
        }

        public virtual void CompleteEvent(CopernicusFunnelEventsVersionThree funnelEvent, bool actionTaken, int eventSubtype)
        {
            if (!HasFunnelData())
            {
                return;
            }

            FunnelPersistence funnelPersistence = FunnelProgressPersister.LoadOrCreate();

            // Steps are compared by their enum integer value, so repeated or out-of-order
            // completions are dropped. With 5 recorded, completing step 3 or step 5 does nothing.
            if (((int)funnelEvent) <= funnelPersistence.LastCompletedFunnelEvent)
            {
                return;
            }

            // This is read before the stored time is cleared below, so the sent value covers the
            // whole step.
            int totalTime = GetMillisecondsSpentSoFarOnCurrentEvent();

            // The event is dispatched before the new state is written.
            SendCopernicusEvent(funnelEvent, totalTime, actionTaken, eventSubtype);

            funnelPersistence.LastCompletedFunnelEvent = (int)funnelEvent;

            // The stored time is cleared and the stopwatch snapshotted again, so the next step's
            // timing starts from this moment.
            funnelPersistence.TimeSpentSoFarOnCurrentEvent = 0;

            funnelPersistence.FunnelVersion = 3;

            FunnelProgressPersister.Write(funnelPersistence);

            Stopwatch.SnapshotTime();
        }

        /// <summary>
        /// This overload and the two below default actionTaken to false and eventSubtype to 0.
        /// </summary>
        public virtual void CompleteEvent(CopernicusFunnelEventsVersionThree funnelEvent)
        {
            CompleteEvent(funnelEvent, false, 0);
        }

        public virtual void CompleteEvent(CopernicusFunnelEventsVersionThree funnelEvent, bool actionTaken)
        {
            CompleteEvent(funnelEvent, actionTaken, 0);
        }

        public virtual void CompleteEvent(CopernicusFunnelEventsVersionThree funnelEvent, int eventSubtype)
        {
            CompleteEvent(funnelEvent, false, eventSubtype);
        }

        public virtual int GetMillisecondsSpentSoFarOnCurrentEvent()
        {
            FunnelPersistence funnelPersistence = FunnelProgressPersister.LoadOrCreate();
            // Elapsed time is scaled and truncated, then the stored milliseconds are added. An
            // elapsed value of 1.5 with 4000 stored returns 5500.
            return (int)(Stopwatch.GetElapsedTime() * 1000) + funnelPersistence.TimeSpentSoFarOnCurrentEvent;
        }

        /// <summary>
        /// This clears only the stored part. No new stopwatch snapshot is taken, so the next total
        /// still includes time since the last one.
        /// </summary>
        public virtual void ResetTimeSpentSoFarOnCurrentEvent()
        {
            FunnelPersistence funnelPersistence = FunnelProgressPersister.LoadOrCreate();
            funnelPersistence.TimeSpentSoFarOnCurrentEvent = 0;
            FunnelProgressPersister.Write(funnelPersistence);
        }

        void SendCopernicusEvent(CopernicusFunnelEventsVersionThree funnelEvent, int totalTime, bool actionTaken, int eventSubtype)
        {
            CopernicusFunnelEvent copernicusFunnelEvent = new CopernicusFunnelEvent
            {
                FunnelEvent = funnelEvent,
                TimeToComplete = totalTime,
                ActionTaken = actionTaken,
                EventSubtype = eventSubtype
            };
            SendCopernicusFunnelEventSignal.Dispatch(copernicusFunnelEvent);
        }
    }
}
