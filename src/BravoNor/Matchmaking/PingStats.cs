/*
 * Key-value table of ping measurements; PINGTIME_KEY names the ping-time entry.
 */
using System.Collections;

namespace BravoNor.Matchmaking {
    public class PingStats {
        public const string PINGTIME_KEY = "PingTime";
        public readonly Hashtable Stats = new Hashtable ();
    }
}
