/*
 * Lets any thread queue actions that then run on the thread driving the coroutine runner.
 * Initialize starts a coroutine that calls ProcessActions every frame. ProcessActions copies and
 * clears the queue under the lock, then invokes the copy outside it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine.Utilities;

namespace BravoNor.Common
{
    //Responsibility:  We have to have a way to route actions from non-main threads to the main thread
    // and this is what does it.
    public class MainThreadActionRouter : IActionRouter
    {
        [Inject] public IRoutineRunner RoutineRunner { private get; set; }

        public virtual void Initialize()
        {
            RoutineRunner.StartCoroutine(MainThreadListenerDispatcher());
        }

        /// <summary>
        /// Safe to call from any thread: the list itself is the lock, and ProcessActions takes the
        /// same lock.
        /// </summary>
        public virtual void RouteActionToMainThread(Action mainThreadAction)
        {
            lock (WaitingActionList)
            {
                WaitingActionList.Add(mainThreadAction);
            }
        }

        private readonly List<Action> WaitingActionList = new List<Action>();
        private IEnumerator MainThreadListenerDispatcher()
        {
            while (true)
            {
                ProcessActions();
                yield return null;
            }
        }

        /// <summary>
        /// Invoking from a copy keeps other threads from blocking while actions run, and an action
        /// that routes another action adds it to the emptied list for the next frame rather than
        /// changing the list being iterated. Null entries are skipped.
        /// </summary>
        protected void ProcessActions()
        {
            List<Action> copyOfWaitingActions = null;
            lock (WaitingActionList)
            {
                if (WaitingActionList.Count > 0)
                {
                    copyOfWaitingActions = new List<Action>(WaitingActionList);
                    WaitingActionList.Clear();
                }
            }

            if (copyOfWaitingActions != null)
            {
                foreach (Action queuedAction in copyOfWaitingActions)
                {
                    queuedAction?.Invoke();
                }

                copyOfWaitingActions = null;
            }

        }
    }//end class
}//end namespace
