/*
 * Adds or overwrites entries in a request's header dictionary.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
	public interface WebRequestHeaderProvider
    {
        void AddHeaders(Dictionary<string, string> headerDictionary);
    }
}
