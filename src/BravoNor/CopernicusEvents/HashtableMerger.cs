/*
 * Merge copies every entry of valuesToAdd into baseValuesToAddTo and returns that same base table.
 * When a key exists in both, the value from valuesToAdd overwrites the base value.
 */
using System.Collections;

namespace BravoNor.CopernicusEvents
{
	public static class HashtableMerger
	{
		public static Hashtable Merge(Hashtable valuesToAdd, Hashtable baseValuesToAddTo)
		{
			var enumerator = valuesToAdd.GetEnumerator();

			while (enumerator.MoveNext())
			{
				var currentEntry = (DictionaryEntry)enumerator.Current;
				if (baseValuesToAddTo.Contains(currentEntry.Key))
				{
					baseValuesToAddTo[currentEntry.Key] = currentEntry.Value;
				}
				else
				{
					baseValuesToAddTo.Add(currentEntry.Key, currentEntry.Value);
				}
			}

			return baseValuesToAddTo;
		}
	}
}
