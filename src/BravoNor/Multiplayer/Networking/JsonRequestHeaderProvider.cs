/*
 * Marks requests as JSON by setting Content-Type, replacing any earlier value.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
	public class JsonRequestHeaderProvider : WebRequestHeaderProvider
	{
		public void AddHeaders(Dictionary<string, string> headerDictionary)
		{
			headerDictionary["Content-Type"] = "application/json";
		}
	}
}
