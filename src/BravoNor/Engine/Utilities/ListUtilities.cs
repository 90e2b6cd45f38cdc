using System.Collections.Generic;
using System.Text;

namespace BravoNor.Engine.Utilities
{
	/// <summary>
	/// Extension methods for IList
	/// </summary>
	public static class ListUtilities
	{
		/// <summary>
		/// Converts a list to string.
		/// </summary>
		/// <returns>The list to string.</returns>
		/// <param name="list">List.</param>
		/// <param name="separator">Separator.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static string ListToString<T>(this IList<T> list, string separator = ", ")
		{
			// The output is always wrapped in brackets, so an empty list gives "[]".
			var builder = new StringBuilder("[");
			bool first = true;
			foreach (T element in list) {
				// The separator goes before every element except the first, so no trailing
				// separator is left. With ", " the list 1, 2 gives "[1, 2]".
				if (!first) {
					builder.Append(separator);
				}
				// Elements are appended through their ToString, and a null element adds nothing.
				builder.Append(element);
				first = false;
			}
			builder.Append("]");
			return builder.ToString();
		}
	}
}
