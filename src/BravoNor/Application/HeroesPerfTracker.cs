/*
 * Records nested timing events per thread, in milliseconds, from a stopwatch started when the
 * tracker is created. StartEvent pushes a new event onto the calling thread's stack of active
 * events and adds its id to the sub-event list of the enclosing open event. EndEvent pops the top
 * event and stamps its end time, so calls on one thread must be balanced and nested. The lock
 * guards only the map from thread id to per-thread lists. GetEvents copies every thread's events
 * into one list for HeroesPerfLogger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using BravoNor.Engine.Performance;
using Console = System.Console;

namespace BravoNor.Application
{
	public class HeroesPerfTracker : PerfTracker
	{
		private readonly Stopwatch Stopwatch;

		private readonly object LockObject = new object();
		private readonly Dictionary<int, PerThreadEventLists> ThreadIdToEventLists = new Dictionary<int, PerThreadEventLists>();

		/// <summary>
		/// Starts at -1 so the first event gets id 0; ids keep rising across all threads.
		/// </summary>
		private int LastUsedEventId = -1;

		public HeroesPerfTracker()
		{
			Stopwatch = Stopwatch.StartNew();
		}

		public override void StartEvent(Type eventCategory, Type eventType, EventLogGenerator eventLog)
		{
			PerThreadEventLists eventLists;

			string threadName = Thread.CurrentThread.Name ?? "<UNKNOWN>";
			int threadManagedId = Thread.CurrentThread.ManagedThreadId;

			lock (LockObject)
			{
				if (ThreadIdToEventLists.ContainsKey(threadManagedId))
				{
					eventLists = ThreadIdToEventLists[threadManagedId];
				}
				else
				{
					eventLists = ThreadIdToEventLists[threadManagedId] = new PerThreadEventLists();
				}
			}

			PerfEvent perfEvent = CreateNewEvent();
			perfEvent.Category = eventCategory;
			perfEvent.EventType = eventType;
			// The log generator is invoked immediately, on every StartEvent.
			perfEvent.Log = eventLog();
			perfEvent.StartTime = Stopwatch.ElapsedMilliseconds;
			// -1 marks the event as still running until EndEvent stamps it.
			perfEvent.EndTime = -1;
			perfEvent.ThreadName = threadName;

			// This event is saved to the total list and associated with the parent event (if there is one)
			eventLists.AllEvents.Add(perfEvent);

			// The top of the active stack is the innermost open event on this thread, and it
			// becomes this event's parent.
			if (eventLists.ActiveEvents.Count > 0) // Parent event
			{
				PerfEvent subEventParent = eventLists.ActiveEvents.Peek();
				subEventParent.SubEventIds.Add(perfEvent.EventId);
			}

			// Mark this event as now active
			eventLists.ActiveEvents.Push(perfEvent);
		}

		public override void EndEvent()
		{
			PerThreadEventLists eventLists;

			lock (LockObject)
			{
				int threadManagedId = Thread.CurrentThread.ManagedThreadId;
				eventLists = ThreadIdToEventLists[threadManagedId];
			}	

			// Closes the most recently started open event on this thread. A thread that never
			// started an event throws KeyNotFoundException, and with no open event Stack.Pop
			// throws InvalidOperationException.
			PerfEvent perfEvent = eventLists.ActiveEvents.Pop();
			perfEvent.EndTime = Stopwatch.ElapsedMilliseconds;
		}

		public List<PerfEvent> GetEvents()
		{
			List<PerfEvent> allEvents = new List<PerfEvent>();

			// The list is new, but the PerfEvent objects are shared with the tracker, so events
			// still open keep EndTime -1 in the result.
			lock (LockObject)
			{
				foreach (PerThreadEventLists eventLists in ThreadIdToEventLists.Values)
				{
					allEvents.AddRange(eventLists.AllEvents);
				}
			}

			return allEvents;
		}

		private PerfEvent CreateNewEvent()
		{
			PerfEvent newEvent = new PerfEvent();
			LastUsedEventId++;
			newEvent.EventId = LastUsedEventId;

			return newEvent;
		}

		public class PerfEvent
		{
			public readonly List<int> SubEventIds = new List<int>();


			public int EventId;
			public string ThreadName;

			public Type Category;
			public Type EventType;
			public string Log;

			public long StartTime;
			public long EndTime;
		}

		private class PerThreadEventLists
		{
			public readonly List<PerfEvent> AllEvents = new List<PerfEvent>();
			public readonly Stack<PerfEvent> ActiveEvents = new Stack<PerfEvent>();
		}
	}
}
