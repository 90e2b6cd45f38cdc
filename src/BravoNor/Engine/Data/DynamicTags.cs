namespace BravoNor.Engine.Data
{
    /// <summary>
    /// Ids of the dynamic tags that are set under a fixed name.
    /// </summary>
    public static class DynamicTags
    {
        public const string ZombieHqUnlock = "ZombieHqUnlock";
    }
}
