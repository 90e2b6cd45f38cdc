/*
 * Drives an enum-based state machine: handlers map a (state, event) pair to a new state and an
 * action, and global handlers map an event alone. Event searches state-specific handlers first and
 * then global ones, and the first match in registration order wins; an unmatched event is ignored.
 * CurrentState changes before the action runs, so the action, and any Event it raises, sees the
 * new state.
 */
using System;                                                     
using System.Collections.Generic;                                 
                                                                  
using BravoNor.Engine;

namespace BravoNor.Utilities                                                                   
{                                                                 
	public class GenericStateMachine<TStateEnum, TEventEnum>
	{                                                             
		private class Transition
		{
			public TStateEnum InitialState;
			public TEventEnum StateEvent;
			public TStateEnum NewState;
			public Action Action;
		}

		/// <summary>
		/// Searched in insertion order, so if the same state and event are registered twice, only
		/// the first handler ever fires.
		/// </summary>
		private readonly List<Transition> Transitions = new List<Transition>();
		private readonly List<Transition> GlobalTransitions = new List<Transition>();
		public string LogChannel = string.Empty;
		
		public TStateEnum CurrentState;
		public ChannelLogger ChannelLogger;

		public GenericStateMachine()
		{
		}

		public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, TStateEnum newState, Action action)
		{
			Transitions.Add(new Transition()
			{
				InitialState = initialState,
				StateEvent = stateEvent,
				NewState = newState,
				Action = action
			});
		}

		/// <summary>
		/// Self-transition: the state stays the same and only the action runs.
		/// </summary>
		public void AddEventHandler(TStateEnum initialState, TEventEnum stateEvent, Action action)
		{
			Transitions.Add(new Transition()
			{
				InitialState = initialState,
				StateEvent = stateEvent,
				NewState = initialState,
				Action = action
			});
		}

		public void AddGlobalEventHandler(TEventEnum stateEvent, TStateEnum newState, Action action)
		{
			// InitialState is left at its default and is never compared, so a global handler fires
			// from any state when no state-specific handler matched.
			GlobalTransitions.Add(new Transition()
			{
				StateEvent = stateEvent,
				NewState = newState,
				Action = action
			});
		}

		public virtual void Event(TEventEnum stateEvent)
		{
			foreach (var transition in Transitions)
			{
				if (transition.InitialState.Equals(CurrentState) && transition.StateEvent.Equals(stateEvent))
				{
					TransitionToNextState(transition, stateEvent);
					// Returning right away means the list is not enumerated again, so an action
					// that registers new handlers does not disturb the loop.
					return;
				}
			}
			foreach (var transition in GlobalTransitions)
			{
				if (transition.StateEvent.Equals(stateEvent))
				{
					TransitionToNextState(transition, stateEvent);
					return;
				}
			}
		}

		private void TransitionToNextState(Transition transition, TEventEnum stateEvent)
		{
			// Logging happens only when both a logger and a non-empty channel are set.
			if (ChannelLogger != null && !string.IsNullOrEmpty(LogChannel))
			{
				ChannelLogger.LogVerbose(LogChannel, string.Format("Transitioning from state:{0} to state:{1} due to event:{2}", CurrentState, transition.NewState, stateEvent));
			}
			CurrentState = transition.NewState;
			// A null action throws here, after CurrentState has already changed.
			transition.Action();
		}

	}

}
