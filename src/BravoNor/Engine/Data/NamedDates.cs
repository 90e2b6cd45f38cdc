namespace BravoNor.Engine.Data
{
    // NEVER RE-ORDER OR RENAME THESE VALUES
    public enum NamedDates
    {
        /// <summary>
        /// Only the first value is numbered; the rest follow from it, so inserting one would shift
        /// them.
        /// </summary>
        LastQuestCompleted = 0,
        LastPvpGamePlayed,
        FirstQuestCompleted,
        Birth,
        LastSessionStarted
    }
}
