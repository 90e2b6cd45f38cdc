/*
 * Compares two two-level deck maps by value, without regard to key order.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Dtos
{
	public static class RawDeckDataComparer
	{
		/// <summary>
		/// Two nulls count as equal and one null as different. Equal key counts, plus every key of
		/// a being found in b, mean both maps have the same key set. Each matching pair of inner
		/// maps is then compared.
		/// </summary>
		public static bool AreSame(
			Dictionary<string, Dictionary<int, int>> a,
			Dictionary<string, Dictionary<int, int>> b)
		{
			if (a == null && b == null)
			{
				return true;
			}
			if (a == null || b == null)
			{
				return false;
			}
			if (a.Keys.Count != b.Keys.Count)
			{
				return false;
			}
			foreach(var deckName in a.Keys)
			{
				if (!b.ContainsKey(deckName))
				{
					return false;
				}
				if (!CardPoolsAreSame(a[deckName], b[deckName]))
				{
					return false;
				}
			}
			return true;
		}

		private static bool CardPoolsAreSame(
			Dictionary<int, int> a,
			Dictionary<int, int> b)
		{
			if (a == null && b == null)
			{
				return true;
			}
			if (a == null || b == null)
			{
				return false;
			}
			if (a.Keys.Count != b.Keys.Count)
			{
				return false;
			}
			// Example: {5:2, 9:1} and {9:1, 5:2} match, while {5:2} and {5:3} fail on the value
			// check.
			foreach (var cardId in a.Keys)
			{
				if (!b.ContainsKey(cardId))
				{
					return false;
				}
				if (a[cardId] != b[cardId])
				{
					return false;
				}
			}
			return true;
		}
	}
}
