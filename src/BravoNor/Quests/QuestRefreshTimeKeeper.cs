/*
 * Holds a UTC refresh instant set from a Unix timestamp and reports the time left until it, which
 * is negative once that instant has passed.
 */
using System;

namespace BravoNor.Quests 
{
    public class QuestRefreshTimeKeeper
    {
        public DateTime RefreshTime;

        public virtual TimeSpan NextQuestTime()
        {
            DateTime utcTime = DateTime.UtcNow;
            TimeSpan timeSpan = RefreshTime - utcTime;

            return timeSpan;
        }

        public void SetRefreshTime(long nextAvailable)
        {
            var refreshTime = FromUnixTime(nextAvailable);
            RefreshTime = refreshTime;
        }
        
        public DateTime FromUnixTime(long unixTime)
        {
            var dateTimeKind = DateTimeKind.Utc;
            
            // Treats the value as milliseconds since the epoch, so 1500 gives 00:00:01.5 UTC.
            return new DateTime(1970, 1, 1, 0, 0, 0, dateTimeKind).AddMilliseconds(unixTime);
        }

    }
}
