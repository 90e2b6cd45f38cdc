/*
 * Turns key-value sequences into brace-wrapped text, or into a dictionary keyed by each key's
 * ToString text. Both text methods open with "{ " and close with "}", so an empty sequence gives
 * "{ }".
 */
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Engine.Utilities
{
	public static class DictionaryUtilities
	{
		/// <summary>
		/// A null or empty format uses "{0}='{1}' ", e.g. { a='1' }.
		/// </summary>
		public static string DictionaryToString<T, V>(IEnumerable<KeyValuePair<T, V>> items, string format = null)
		{
			format = string.IsNullOrEmpty(format) ? "{0}='{1}' " : format;

			var sb = new StringBuilder("{ ");

			foreach (var pair in items)
			{
				// A custom format gets the key as {0} and the value as {1}; for example,
				// "{0}:{1}," on a=1 gives "{ a:1,}".
				sb.AppendFormat(format, pair.Key, pair.Value);
			}

			return sb.Append("}").ToString();
		}

		public static string ToDebugString<T, V>(this IEnumerable<KeyValuePair<T, V>> items)
		{
			var sb = new StringBuilder("{ ");

			foreach (var pair in items)
			{
				sb.Append( string.Format( "[{0} => {1}] ", pair.Key, pair.Value ) );
			}

			return sb.Append("}").ToString();
		}

		/// <summary>
		/// Duplicate key strings make Add throw ArgumentException; a null key throws
		/// NullReferenceException.
		/// </summary>
		public static Dictionary<string, V> ToDictionaryWithStringKeys<T,V>(this IEnumerable<KeyValuePair<T, V>> dict)
		{
			if (dict == null)
			{
				// A null input gives null, not an empty dictionary.
				return null;
			}

			var result = new Dictionary<string, V>();
			foreach (var kvp in dict)
			{
				// Distinct keys with the same ToString text collide here.
				result.Add(kvp.Key.ToString(), kvp.Value);
			}
			return result;
		}
	}
}
