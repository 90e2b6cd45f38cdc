/*
 * Maps state names to a stored value and an action that runs on entering that state. Set registers
 * or replaces an entry, TransitionTo switches to it and runs its action, and GetCurrentState
 * returns the stored value. Looking up an unknown name raises MissingStateException instead of the
 * dictionary's own exception.
 */
using System.Collections.Generic;
using System;

namespace BravoNor.Multiplayer.Networking
{
    public class BasicStateMachine<T>
    {
        private readonly Dictionary<string, StateAndTransitionAction<T>> States = new Dictionary<string, StateAndTransitionAction<T>>();

        private string CurrentState = null;

        public virtual void TransitionTo(string state)
        {
            // The name is stored before the lookup, so a failed transition still leaves the
            // machine on the missing name and later GetCurrentState calls throw too.
            CurrentState = state;
            var stateAndAction = GetCurrentStateAndAction();
            
            stateAndAction.TransitionAction();
        }

        private StateAndTransitionAction<T> GetCurrentStateAndAction()
        {
            try
            {
                // A null CurrentState (before any transition or after Clear) makes the dictionary
                // throw, and that is wrapped as MissingStateException too.
                return States[CurrentState];
            }
            catch (Exception ex)
            {
                throw new MissingStateException(string.Format("cannot transition to invalid or missing state: {0}, exception:{1}", CurrentState, ex.Message));
            }
        }

        public virtual void Set(string stateName, T state)
        {
            // States set this way run an empty action on entry.
            Set(stateName, state, () => { });
        }

        public virtual T GetCurrentState()
        {
            return GetCurrentStateAndAction().State;
        }

        public virtual void Clear()
        {
            CurrentState = null;
            States.Clear();
        }

        public virtual void Set(string stateName, T state, Action transitionAction)
        {
            var stateAndAction = new StateAndTransitionAction<T> {State = state, TransitionAction = transitionAction};

            States[stateName] = stateAndAction;
        }
    }
}
