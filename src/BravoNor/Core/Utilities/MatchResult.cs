/*
 * Enums for a match outcome and for whether it ended through play or inactivity.
 */
namespace BravoNor.Core.Utilities
{
    public enum MatchResult
    {
        /// <summary>
        /// Loss comes first, so it has value 0 and is the default.
        /// </summary>
        Loss,
        Win,
        Tie 
    };

    public enum MatchResultReason
    {
        Play,
        Inactivity
    };
}
