namespace BravoNor.Engine
{
    /// <summary>
    /// Entity ids that name no entity of the model.
    /// </summary>
    public static class VirtualEntityIds
    {
        public const int INVALID_ID = -1;
    }
}
