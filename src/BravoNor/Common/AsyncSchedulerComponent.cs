/*
 * A MonoBehaviour that runs scheduled work on Unity's coroutine system. Actions are deferred by
 * one frame, and coroutines are started directly or through a wrapper. Unity stops them all if
 * this component's GameObject is deactivated or destroyed.
 */
using strange.framework.api;

using System.Collections;

using UnityEngine;

namespace BravoNor.Common
{
    public class AsyncSchedulerComponent : MonoBehaviour, AsyncScheduler
    {
        public void ScheduleAction(System.Action action)
        {
            StartCoroutine(ActionCoroutine(action));
        }

        public void ScheduleCoroutine(CoroutineMethod coroutineMethod)
        {
            StartCoroutine(RunCoroutine(coroutineMethod));
        }

        public void ScheduleCoroutine(IEnumerator coroutine)
        {
            StartCoroutine(coroutine);
        }

        private IEnumerator ActionCoroutine(System.Action action)
        {
            // Yielding null first runs the action on a later frame rather than inside the caller's
            // current call.
            yield return null;
            action();
        }

        private IEnumerator RunCoroutine(CoroutineMethod coroutineMethod)
        {
            // Each value of the CoroutineMethod is re-yielded so Unity treats it as it would for a
            // plain IEnumerator.
            while (coroutineMethod.MoveNext())
            {
                yield return coroutineMethod.Current;
            }
        }
    }
}
