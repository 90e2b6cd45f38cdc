/*
 * SetParameters must be called before StartSequence. The coroutine applies the action to one item
 * per tick with StaggerTime between ticks, then calls the completion callback and destroys this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Collection class for performing an action on a collection
    /// of objects. Waits between each action.
    /// </summary>
    public class ActionSequencingBehaviour<T> : MonoBehaviour
    {
        List<T> ObjectsToActOn;
        Action<T> ActionToPerform;
        float StaggerTime;
        Action OnComplete;

        /// <summary>
        /// Index of the next item to act on; StartSequence resets it to 0.
        /// </summary>
        int ActionsExecuted;

        public void SetParameters(List<T> objectsToActOn, Action<T> actionToPerform, float staggerTime)
        {
            ObjectsToActOn = objectsToActOn;
            ActionToPerform = actionToPerform;
            StaggerTime = staggerTime;
        }

        public void StartSequence(Action onComplete)
        {
            OnComplete = onComplete;
            ActionsExecuted = 0;
            StartCoroutine(Runner());
        }

        /// <summary>
        /// The first action runs at once and completion follows one StaggerTime after the last
        /// action: 3 items at 0.5 s act at 0, 0.5 and 1.0 s and complete at 1.5 s.
        /// </summary>
        IEnumerator Runner()
        {
            while (true)
            {
                ExecuteNextActionOrComplete();
                yield return new WaitForSeconds(StaggerTime);
            }
        }

        void ExecuteNextActionOrComplete()
        {
            // With an empty list, OnComplete runs on the first tick with no action.
            if (ActionsExecuted >= ObjectsToActOn.Count)
            {
                OnComplete(); //tell the requester to clean up, carry on, etc.
                // Destroys only this component, not its GameObject, and destroying it also stops
                // the coroutine's endless loop.
                DestroyObject(this);

            }
            else
            {
                ActOnObject(ActionsExecuted);
                ActionsExecuted++;
            }
        }

        void ActOnObject(int index)
        {
            ActionToPerform(ObjectsToActOn[index]);
        }
    }
}
