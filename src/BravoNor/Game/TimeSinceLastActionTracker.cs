/*
 * Feeds the audio system a global value for seconds since the player's last input. StartTracking
 * snapshots the stopwatch and starts a coroutine that sends the stopwatch's elapsed time about
 * once a second. Every input start sets the value to 0 and takes a new snapshot. StopTracking only
 * clears the flag, so a running coroutine still reports once more after its current wait and then
 * exits.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Utilities;
using BravoNor.Engine.Utilities;
using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Game
{
    public class TimeSinceLastActionTracker : TimeSinceLastActionTrackerInterface
    {
        [Inject]
        public SoundManagerInterface SoundManager
        {
            private get;
            set;
        }

        [Inject]
        public InputNotifier InputNotifier
        {
            private get;
            set;
        }

        [Inject]
        public Stopwatch Stopwatch
        {
            private get;
            set;
        }

        [Inject]
        public IRoutineRunner RoutineRunner
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        /// <summary>
        /// The input handler is attached once, at construction, so inputs reset the value even
        /// while tracking is off.
        /// </summary>
        [PostConstruct]
        public void OnTimeSinceLastActionTrackerConstructed()
        {
            this.InputNotifier.AddInputStartHandler(this.ResetSecondsSinceLastActionRtpcValue);
        }

        private const float POLLING_FREQUENCY_SECONDS = 1;
        
        private bool IsTracking;

        public void StartTracking()
        {
            this.ChannelLogger.LogVerbose("AUDIO", "TimeSinceLastActionTracker.StartTracking");

            // Starting again while tracking only logs a warning; no second coroutine is started
            // from this call.
            if (this.IsTracking)
            {
                this.ChannelLogger.LogWarning("AUDIO", "You are already tracking time since last action.");
            }
            else
            {
                this.Stopwatch.SnapshotTime();
                this.IsTracking = true;
                this.RoutineRunner.StartCoroutine(DoTracking());
            }
        }

        public void StopTracking()
        {
            this.IsTracking = false;
        }

        private IEnumerator DoTracking()
        {
            while (this.IsTracking)
            {
                // The wait comes before each report, so the first value is sent one second after
                // StartTracking.
                yield return new WaitForSeconds(POLLING_FREQUENCY_SECONDS);
                ReportSecondsSinceLastActionRtpcValue();
            }
        }
        
        private void ReportSecondsSinceLastActionRtpcValue()
        {
            float secondsSinceLastAction = this.Stopwatch.GetElapsedTime();
            SoundManager.GlobalStatUpdate(AudioRTPCList.SECONDSSINCELASTACTION, secondsSinceLastAction);
        }

        private void ResetSecondsSinceLastActionRtpcValue()
        {
            // The value is zeroed at once rather than waiting for the next one-second report.
            SoundManager.GlobalStatUpdate(AudioRTPCList.SECONDSSINCELASTACTION, 0);
            this.Stopwatch.SnapshotTime();
        }
    }
}
