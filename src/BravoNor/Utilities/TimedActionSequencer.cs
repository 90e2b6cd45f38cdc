/*
 * Runs actions at set times on its own frame timer. AddAction queues time/action pairs,
 * StartSequence resets the timer and begins playback, and each Update ticks the timer, sorts the
 * queue if it changed, then invokes every action whose time has been reached. Actions may be
 * queued before or after starting, but none runs until StartSequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class TimedActionSequencer : MonoBehaviour
    {
        private readonly List<TimeAndAction> SortedTimeAndActions = new List<TimeAndAction>();
        private readonly HighResFrameTimer Timer = new HighResFrameTimerImpl(new HighResTimerImpl());
        
        /// <summary>
        /// Passed to the timer's Tick every frame together with the time scale.
        /// </summary>
        public float MaxDeltaTime;

        private bool ListNeedsSort;
        private bool Started;
        private bool Paused;

        /// <summary>
        /// Creates a child GameObject under parent that carries a new sequencer, keeping its local
        /// transform values.
        /// </summary>
        public static TimedActionSequencer CreateNew(GameObject parent)
        {
            GameObject sequencer = new GameObject("TimedActionSequencer", typeof(TimedActionSequencer));
            sequencer.transform.SetParent(parent.transform, false);
            return sequencer.GetComponent<TimedActionSequencer>();
        }

        public void AddAction(float time, Action action)
        {
            SortedTimeAndActions.Add(new TimeAndAction
            {
                Time = time,
                Action = action
            });
            // Sorting is deferred to the next Update, so several additions cost a single sort.
            ListNeedsSort = true;
        }

        public void StartSequence()
        {
            Started = true;
            Paused = false;
            // Resetting the timer here makes queued times count from this call.
            Timer.Reset();
        }

        public void PauseSequence()
        {
            Paused = true;
        }
        
        public void ResumeSequence()
        {
            Paused = false;
        }

        /// <summary>
        /// Drops all queued actions and returns to the not-started state, so StartSequence is
        /// needed again.
        /// </summary>
        public void Clear()
        {
            Started = false;
            Paused = false;
            SortedTimeAndActions.Clear();
        }
        
        public void Update()
        {
            if (!Started)
            {
                return;
            }

            // While paused, Update still runs but ticks the timer with a scale of 0 instead of
            // Time.timeScale.
            float frametimeScale = (Paused) ? 0f : Time.timeScale;
            Timer.Tick(frametimeScale, MaxDeltaTime);

            EnsureActionListSorted();
            ExecuteExpiredActions();
        }
 
        
        /// <summary>
        /// Actions are taken from the front in time order, and several can fire in one frame. Each
        /// one is removed before it is invoked, so an action that calls Clear ends this loop.
        /// </summary>
        private void ExecuteExpiredActions()
        {
            while (true)
            {
                if (SortedTimeAndActions.Count == 0)
                {
                    break;
                }

                double sequenceTime = Timer.TotalSeconds;
                
                TimeAndAction currentTimeAndAction = SortedTimeAndActions[0];
                if (sequenceTime < currentTimeAndAction.Time)
                {
                    break;
                }

                SortedTimeAndActions.RemoveAt(0);
                currentTimeAndAction.Action.Invoke();
            }
        }

        private void EnsureActionListSorted()
        {
            if (!ListNeedsSort)
            {
                return;
            }
            
            ListNeedsSort = false;
            // List.Sort is not stable, so actions with equal times have no guaranteed order.
            SortedTimeAndActions.Sort((TimeAndAction a, TimeAndAction b) => { return a.Time.CompareTo(b.Time); });
        }

        private class TimeAndAction
        {
            public float Time;
            public Action Action;
        }
    }
}
