/*
 * Nests new-card records under a string key and then an integer key.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class NewCardTracker
    {
        public Dictionary<string, Dictionary<int, NewCardData>> NewCardRecords = new Dictionary<string, Dictionary<int, NewCardData>>();
    }
}
