/*
 * A table-driven state machine. Callers register transitions as a state and event pair with a
 * target state and an action. Event then finds the first registered pair that matches
 * CurrentState, switches to its target state and runs its action. CurrentState holds the enum's
 * default until a caller sets it.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
    public class AvatarStateMachine<TStateEnum, TEventEnum>
    {
        public TStateEnum CurrentState;
        protected readonly List<Transition> Transitions = new List<Transition>();

        public AvatarStateMachine()
        {

        }

        public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, TStateEnum newState, Action<ArgMeta> action)
        {
            Transitions.Add(
                new Transition
                {
                    InitialState = initialState,
                    StateEvent = stateEvent,
                    NewState = newState,
                    Action = action
                }
            );
        }

        /// <summary>
        /// Registers a handler that runs its action and keeps the machine in the same state.
        /// </summary>
        public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, Action<ArgMeta> action)
        { 
            Transitions.Add(
                new Transition
                {
                    InitialState = initialState,
                    StateEvent = stateEvent,
                    NewState = initialState,
                    Action = action
                }
            );
        }

        public void Event(TEventEnum stateEvent, ArgMeta args)
        {
            foreach (Transition t in Transitions)
            {
                // Matching uses Equals and stops at the first hit, so for duplicate pairs the
                // earliest registration wins; an event with no match does nothing.
                if (t.InitialState.Equals(CurrentState) && t.StateEvent.Equals(stateEvent))
                {
                    // The state is switched before the action runs, so the action already sees the
                    // new CurrentState.
                    CurrentState = t.NewState;
                    t.Action(args);
                    break;
                }
            }
        }

        public class ArgMeta
        {
            /// <summary>
            /// Nullable fields stay null when no value of that kind is passed.
            /// </summary>
            public int ParameterId;
            public int? Integer;
            public bool? Boolean;
            public float? Float;
            public bool Trigger;
        }

        protected class Transition
        {
            public TStateEnum InitialState;
            public TEventEnum StateEvent;
            public TStateEnum NewState;
            public Action<ArgMeta> Action;
        }
    }
}
