namespace BravoNor.Engine
{
    /// <summary>
    /// Entity id values that name no real entity.
    /// </summary>
    public static class VirtualEntityIds
    {
        public const int INVALID_ID = -1;
    }
}
