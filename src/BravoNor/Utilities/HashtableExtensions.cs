/*
 * Removes the given keys from a Hashtable in place and returns that same instance.
 */
using System.Collections;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
	public static class HashtableExtensions
	{

		public static Hashtable ExceptKeys(this Hashtable hashtable, params string[] keys)
		{
			foreach (var key in keys)
			{
				// A key that is not present is ignored.
				hashtable.Remove(key);
			}
			return hashtable;
		}
	}

}
