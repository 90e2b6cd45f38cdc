namespace BravoNor.Engine.Data
{
    // NEVER RE-ORDER OR RENAME THESE VALUES
    public enum QuestType
    {
        /// <summary>
        /// Unknown is 0, so an unset value reads as unknown.
        /// </summary>
        Unknown = 0,
        Random = 1,
        Linear = 2,
        FeatureUnlock = 3,
        Hero = 4
    }
}
