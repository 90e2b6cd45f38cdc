/*
 * Provides a "GATS" detail-list entry for the debug menu. Each time the entry's callback runs, it
 * rebuilds a fresh list: a header block, the properties as sorted "key: value" lines, then another
 * header and the throttles as sorted lines. The lines are read from the injected GATS client's
 * debug accessors.
 */
using System.Collections.Generic;
using System.Collections;
using BravoNor.Utilities;
using BravoNor.Common;
using System;

namespace BravoNor.Cheats
{
	public class GatsDebugScopeCommand : AddDebugMenuScopeCommand
	{
		[Inject] public GatsDebugEntrySetBuilder RelevantSetBuilder { private get; set; }

		protected override void BuildEntries(DebugMenuEntrySet entrySet)
		{
			RelevantSetBuilder.AddEntries(entrySet);
		}
	}

	public class GatsDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		[Inject] public GatsClientInterface Gats { private get; set; }

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			entrySet.AddDetailListEntry("GATS", GetGatsValuesAsDetailList);
		}

		public List<string> GetGatsValuesAsDetailList()
		{
			List<string> infoLines = new List<string>();
			infoLines.Add("CURRENT GATS VALUES:");
			infoLines.Add("******************");
			infoLines.Add("*** PROPERTIES ***");
			infoLines.Add("******************");
			infoLines.AddRange(GetPropertyStrings());
			infoLines.Add("*****************");
			infoLines.Add("*** THROTTLES ***");
			infoLines.Add("*****************");
			infoLines.AddRange(GetThrottleStrings());
			return infoLines;
		}

		IEnumerable<string> GetPropertyStrings()
		{
			List<string> propertyStrings = new List<string>();
			// Iterating as DictionaryEntry requires the returned collection to enumerate
			// DictionaryEntry items, as an IDictionary does.
			foreach (DictionaryEntry element in Gats.GetGats().DebugGetProperties())
			{
				propertyStrings.Add(string.Format("{0}: {1}", element.Key, element.Value)); 
			}
			// Sorts the whole "key: value" strings with the default comparer, so the order follows
			// the keys.
			propertyStrings.Sort();
			return propertyStrings;
		}

		IEnumerable<string> GetThrottleStrings()
		{
			List<string> throttleStrings = new List<string>();
			// Each throttle is listed only if its value is a dictionary holding a "value" key. Any
			// other throttle is silently skipped.
			foreach (DictionaryEntry element in Gats.GetGats().DebugGetThrottles() as IEnumerable)
			{
				IDictionary dictionary = element.Value as IDictionary;
				if (dictionary != null && dictionary.Contains("value"))
				{
					double value = Convert.ToDouble(dictionary["value"]);
					throttleStrings.Add(string.Format("{0}: {1}", element.Key, value));
				}
			}
			throttleStrings.Sort();
			return throttleStrings;
		}
	}
}
