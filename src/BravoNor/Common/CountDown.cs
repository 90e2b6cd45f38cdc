/*
 * Reports the time left until an end moment through CountdownIntervalSignal, at a fixed interval.
 * The constructor starts the coroutine at once, and the first tick comes only after one interval,
 * so listeners added right after construction still get it. endDateTime is compared with
 * DateTime.UtcNow, so it must be given in UTC.
 */
using System;
using System.Collections;
using BravoNor.Engine.Utilities;
using UnityEngine;
using UnityEngine.Events;

namespace BravoNor.Common
{
    public class CountdownIntervalSignal : strange.extensions.signal.impl.Signal<TimeSpan>
    {
    }

    public class CountDown
    {
        private readonly DateTime EndDateTime;
        private readonly float CountdownIntervalInSeconds;
        private bool Done;

        public readonly CountdownIntervalSignal CountdownIntervalSignal = new CountdownIntervalSignal();

        public CountDown(DateTime endDateTime, float intervalInSeconds, IRoutineRunner routineRunner)
        {
            EndDateTime = endDateTime;
            CountdownIntervalInSeconds = intervalInSeconds;
            routineRunner.StartCoroutine(Countdown());
        }

        public void Cancel()
        {
            Done = true;
        }

        public TimeSpan TimeRemaining()
        {
            var diff = EndDateTime.Subtract(DateTime.UtcNow);
            return diff.TotalMilliseconds <= 0 ? new TimeSpan() : diff;
        }

        private IEnumerator Countdown()
        {
            while (!Done)
            {
                yield return new WaitForSeconds(CountdownIntervalInSeconds);
                // Done is rechecked after the wait so that a Cancel made during the wait stops the
                // signal. Once the time is up, one last zero value is dispatched and the loop
                // ends. With 2.5 s left and a 1 s interval, the ticks carry about 1.5 s, then 0.5
                // s, then zero.
                if (!Done)
                {
                    TimeSpan timeRemaining = TimeRemaining();
                    if (timeRemaining.Ticks <= 0)
                    {
                        Done = true;
                    }
                    CountdownIntervalSignal.Dispatch(timeRemaining);
                }
            }
        }
    }
}
