using BravoNor.Engine.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BravoNor.Application
{
    // This class polls the current status every x seconds and ensures that all registered listeners are updated with the latest status.
    // This standard class may not apply to all observers, but is here to save code for the simple instance where polling needs to be used.
    // Listeners can also be added without workers - only when status is updated via off polled events - which happens with some observers.
    public abstract class PeriodicRefreshStatusObserver<T> : StatusObserver<T> where T : IComparable
    {
        /// <summary>
        /// Status is polled once per second while at least one listener exists.
        /// </summary>
        private const float INTERVAL_IN_SECONDS = 1f;

        [Inject]
        public WaitForSecondsFactory WaitFactory { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        private readonly HashSet<Action<T>> Listeners;
        private IEnumerator PollingCoroutine;
        private T LastStatus;

        public abstract T GetCurrentStatus();

        protected PeriodicRefreshStatusObserver()
        {
            Listeners = new HashSet<Action<T>>();
        }

        public void AddListener(Action<T> listener)
        {
            Listeners.Add(listener);
            // The first listener takes a baseline status and starts polling. Adding a listener
            // that is already in the set does not restart polling.
            if (ShouldStartCoroutine())
            {
                LastStatus = GetCurrentStatus();
                PollingCoroutine = PollForUpdates();
                RoutineRunner.StartCoroutine(PollingCoroutine);
            }
        }

        private bool ShouldStartCoroutine()
        {
            return Listeners.Count == 1;
        }

        public void RemoveListener(Action<T> listener)
        {
            Listeners.Remove(listener);
            if (ShouldStopCoroutine())
            {
                // Polling also ends on its own once the loop sees no listeners, so stopping it
                // here is only a prompt end.
                RoutineRunner.StopCoroutine(PollingCoroutine);
            }
        }

        private bool ShouldStopCoroutine()
        {
            return Listeners.Count <= 0 && PollingCoroutine != null;
        }

        private IEnumerator PollForUpdates()
        {
            while (Listeners.Count > 0)
            {
                var statusChanged = GetCurrentStatus();
                // LastStatus must be non-null for value types, or this call throws for reference
                // types. Listeners are told only about changes.
                if (LastStatus.CompareTo(statusChanged) != 0)
                {
                    LastStatus = statusChanged;
                    NotifyListeners(LastStatus);
                }

                yield return WaitFactory.Create(INTERVAL_IN_SECONDS);
            }
        }

        protected void NotifyListeners(T newStatus)
        {
            // A listener may add or remove listeners during a notification, since a copy of the
            // HashSet is enumerated.
            foreach (Action<T> listener in new List<Action<T>>(Listeners))
            {
                listener.Invoke(newStatus);
            }
        }
    }
}
