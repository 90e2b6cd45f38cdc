/*
 * The three states a multiplayer connection can report.
 */
namespace BravoNor.Multiplayer.Networking
{
    public enum Connectivity
    {
        Connected,
        NotConnected,
        Inactive
    }
}
