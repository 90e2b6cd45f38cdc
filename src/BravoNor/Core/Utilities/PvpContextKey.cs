namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Binding names for the services of a PvP game.
    /// </summary>
    public enum PvpContextKey
    {
        /// <summary>The services that run a play on this device's own game model.</summary>
        LocalService,
        NAME = LocalService
    }
}
