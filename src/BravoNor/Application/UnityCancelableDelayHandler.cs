/*
 * Runs a callback after a delay in seconds and returns a handle that can stop it. Delay creates
 * the coroutine enumerator, starts it on the routine runner, and gives that same enumerator to
 * CancelableDelayCancelable, so Cancel stops exactly that run.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using System;
using System.Collections;

namespace BravoNor.Application
{
    public class CancelableDelayCancelable : Cancelable
    {
        private readonly IRoutineRunner RoutineRunner;
        private readonly IEnumerator CancelMe;

        public CancelableDelayCancelable(IRoutineRunner runner, IEnumerator thingToCancel)
        {
            RoutineRunner = runner;
            CancelMe = thingToCancel;
        }

        public void Cancel()
        {
            if (CancelMe != null)
            {
                RoutineRunner.StopCoroutine(CancelMe);
            }
        }

        /// <summary>
        /// Always false, since a delay handle never retries.
        /// </summary>
        public bool IsRetrying
        {
            get { return false; }
        }
    }

    public class UnityCancelableDelayHandler : CancelableDelayHandler
    {
        [Inject]
        public IRoutineRunner IRoutineRunner { private get; set; }

        public Cancelable Delay(float seconds, Action onCompletion)
        {
            IEnumerator cancelableCoroutine = DelayCoroutine(seconds, onCompletion);
            IRoutineRunner.StartCoroutine(cancelableCoroutine);

            return new CancelableDelayCancelable(IRoutineRunner, cancelableCoroutine);
        }

        private IEnumerator DelayCoroutine(float seconds, Action onCompletion)
        {
            yield return new UnityEngine.WaitForSeconds(seconds);
            // Reached only if the coroutine was not stopped before the wait ended, so a cancelled
            // delay never calls onCompletion.
            onCompletion();
        }
    }
}
