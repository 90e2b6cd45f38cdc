/*
 * Static table giving each named date a rule for settling conflicting values: the latest timestamp
 * for the Last dates, the earliest for FirstQuestCompleted, and set once for Birth.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Data
{
    public class UserDates
    {
        public UserDates()
        {
        }

        /// <summary>
        /// A date missing from this table has no rule here, and reading it through the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<NamedDates, DateConflictResolutionLogic> NamedDateResolutionMapping = new Dictionary<NamedDates, DateConflictResolutionLogic>{
            {NamedDates.LastQuestCompleted, DateConflictResolutionLogic.HighestValueInUtcTimestampFormat},
            {NamedDates.LastPvpGamePlayed, DateConflictResolutionLogic.HighestValueInUtcTimestampFormat},
            {NamedDates.FirstQuestCompleted, DateConflictResolutionLogic.LowestValueInUtcTimestampFormat},
            {NamedDates.Birth, DateConflictResolutionLogic.SetOnce},
            {NamedDates.LastSessionStarted, DateConflictResolutionLogic.HighestValueInUtcTimestampFormat},
        };
    }
}
