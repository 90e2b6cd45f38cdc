/*
 * Builds a text report of time spent per event type from the events a HeroesPerfTracker collected.
 * Finished events are grouped by category and then by event type. Each event adds an inclusive
 * time (its full span) and an exclusive time (its span minus its direct sub-events) to sorted
 * lists. CalcTimes then fills min, max, median, mean and total for each list. Categories are
 * listed in ordinal order of their full type names, and event types by descending inclusive total,
 * with times in seconds to three decimals.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BravoNor.Engine.Performance;
using BravoNor.Utilities;

namespace BravoNor.Application
{
	public class HeroesPerfLogger
	{
		public HeroesPerfLogger()
		{
		}

		private struct TrackedTime
		{
			public float Min;
			public float Max;
			public float Median;
			public float Mean;
			public float Total;
		}

		private class EventTypeCost
		{
			public readonly List<float> InclusiveTimes = new List<float>();
			public readonly List<float> ExclusiveTimes = new List<float>();

			public int ExecutionCount;

			public TrackedTime InclusiveTimeInfo;
			public TrackedTime ExclusiveTimeInfo;
		}

		public StringBuilder GetCostSummaryLog(HeroesPerfTracker perfTracker)
		{
			List<HeroesPerfTracker.PerfEvent> allPerfEvents = perfTracker.GetEvents();

			// Populate a dictionary for lookups based on event id
			Dictionary<int, HeroesPerfTracker.PerfEvent> eventIdToEvent = new Dictionary<int, HeroesPerfTracker.PerfEvent>();
			foreach (HeroesPerfTracker.PerfEvent perfEvent in allPerfEvents)
			{
				eventIdToEvent[perfEvent.EventId] = perfEvent;
			}

			Dictionary<Type, Dictionary<Type, EventTypeCost>> categoriesToEventTypeCosts = new Dictionary<Type, Dictionary<Type, EventTypeCost>>();
			foreach (HeroesPerfTracker.PerfEvent perfEvent in allPerfEvents)
			{
				// Unfinished events, whose EndTime is still -1, are skipped.
				if (!IsFinishedEvent(perfEvent))
				{
					continue;
				}

				Dictionary<Type, EventTypeCost> eventTypeCosts;
				if (!categoriesToEventTypeCosts.TryGetValue(perfEvent.Category, out eventTypeCosts))
				{
					// Buckets are created on first use, so every EventTypeCost holds at least one
					// time and CalcTimes never sees an empty list.
					eventTypeCosts = categoriesToEventTypeCosts[perfEvent.Category] = new Dictionary<Type, EventTypeCost>();
				}

				EventTypeCost eventCost;
				if (!eventTypeCosts.TryGetValue(perfEvent.EventType, out eventCost))
				{
					eventCost = eventTypeCosts[perfEvent.EventType] = new EventTypeCost();
				}

				eventCost.ExecutionCount += 1;

				// Exclusive time removes only direct sub-events. A parent spanning 0 to 100 ms
				// with children of 20 ms and 30 ms gets 100 - 20 - 30 = 50 ms, stored as 0.05 s.
				long eventMillis = perfEvent.EndTime - perfEvent.StartTime;
				long eventMillisExclusive = eventMillis;
				foreach (int subEventId in perfEvent.SubEventIds)
				{
					HeroesPerfTracker.PerfEvent subEvent = eventIdToEvent[subEventId];

					eventMillisExclusive -= (subEvent.EndTime - subEvent.StartTime);
				}

				// Milliseconds are divided by 1000.0f, so 1234 ms becomes 1.234 s.
				float eventSeconds = (float)(eventMillis / 1000.0f);
				// Sorted insertion keeps each list ascending, which CalcTimes relies on to pick
				// the median.
				SortedInsert(eventCost.InclusiveTimes, eventSeconds, Comparer<float>.Default);

				float eventSecondsExclusive = (float)(eventMillisExclusive / 1000.0f);
				SortedInsert(eventCost.ExclusiveTimes, eventSecondsExclusive, Comparer<float>.Default);
			}

			// calculate min, max, mean and median
			foreach (Dictionary<Type, EventTypeCost> eventTypeCosts in categoriesToEventTypeCosts.Values)
			{
				foreach (EventTypeCost eventCost in eventTypeCosts.Values)
				{
					CalcTimes(eventCost.InclusiveTimes, ref eventCost.InclusiveTimeInfo);
					CalcTimes(eventCost.ExclusiveTimes, ref eventCost.ExclusiveTimeInfo);
				}
			}

			// Output the data
			StringBuilder perfCostSummary = new StringBuilder();
			List<Type> categories = new List<Type>(categoriesToEventTypeCosts.Keys);
			// Sorted by full type name, namespace included, for a stable order, while only the
			// short Name is printed.
			categories.Sort(delegate (Type a, Type b)
			{
				return String.CompareOrdinal(a.ToString(), b.ToString());
			});

			foreach (Type category in categories)
			{
				perfCostSummary.AppendFormat("Category: {0}\n\n", category.Name);

				Dictionary<Type, EventTypeCost> categoryEventTypeCosts = categoriesToEventTypeCosts[category];
				List<Type> eventTypes = new List<Type>(categoryEventTypeCosts.Keys);
				// b is compared with a, giving descending order: the event type with the largest
				// inclusive total comes first.
				eventTypes.Sort(delegate (Type a, Type b)
				{
					float comparer1 = categoryEventTypeCosts[b].InclusiveTimeInfo.Total;
					float comparer2 = categoryEventTypeCosts[a].InclusiveTimeInfo.Total;
					return comparer1.CompareTo(comparer2);
				});

				foreach (Type eventType in eventTypes)
				{
					EventTypeCost eventCost = categoryEventTypeCosts[eventType];

					perfCostSummary.AppendFormat(
						"[{0}] Count: {1}\n" +
						"  - Inclusive: Min: {2:F3}, Max: {3:F3}, Median: {4:F3}, Mean: {5:F3}, Total: {6:F3}\n" +
						"  - Exclusive: Min: {7:F3}, Max: {8:F3}, Median: {9:F3}, Mean: {10:F3}, Total: {11:F3}\n",
						eventType.Name, eventCost.ExecutionCount,

						eventCost.InclusiveTimeInfo.Min, eventCost.InclusiveTimeInfo.Max,
						eventCost.InclusiveTimeInfo.Median, eventCost.InclusiveTimeInfo.Mean,
						eventCost.InclusiveTimeInfo.Total,

						eventCost.ExclusiveTimeInfo.Min, eventCost.ExclusiveTimeInfo.Max,
						eventCost.ExclusiveTimeInfo.Median, eventCost.ExclusiveTimeInfo.Mean,
						eventCost.ExclusiveTimeInfo.Total);
				}
			}

			return perfCostSummary;
		}

		private bool IsFinishedEvent(HeroesPerfTracker.PerfEvent perfEvent)
		{
			// The tracker sets EndTime to -1 in StartEvent and to an elapsed time of 0 or more in
			// EndEvent.
			return perfEvent.EndTime >= 0;
		}

		/// <summary>
		/// Inserts before the first element that compares greater, so equal values keep their
		/// arrival order; inserting 0.2 into [0.1, 0.3] gives [0.1, 0.2, 0.3]. Each insert is a
		/// linear scan.
		/// </summary>
		private void SortedInsert<T>(IList<T> list, T entry, IComparer<T> comparer)
		{
			for (int i = 0; i < list.Count; i++)
			{
				if (comparer.Compare(entry, list[i]) < 0)
				{
					list.Insert(i, entry);
					return;
				}
			}

			list.Add(entry);
		}

		/// <summary>
		/// Expects a non-empty list sorted ascending. The sum is kept in a double to lose less
		/// precision over many events.
		/// </summary>
		private void CalcTimes(IList<float> values, ref TrackedTime outputTrackedTime)
		{
			float valueMin = float.MaxValue;
			float valueMax = float.MinValue;
			double valueSum = 0;

			foreach (float value in values)
			{
				valueSum += value;
				valueMin = Mathf.Min(valueMin, value);
				valueMax = Mathf.Max(valueMax, value);
			}

			outputTrackedTime.Min = valueMin;
			outputTrackedTime.Max = valueMax;
			// Index Count / 2 takes the middle item, or the upper of the two middle items for an
			// even count: [0.1, 0.2, 0.3, 0.4] gives 0.3.
			outputTrackedTime.Median = values[values.Count / 2];
			outputTrackedTime.Mean = (float)(valueSum / values.Count);
			outputTrackedTime.Total = (float)valueSum;
		}
	}
}
