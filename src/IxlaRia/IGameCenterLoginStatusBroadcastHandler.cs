/*
 * Receives Game Center login changes as a string, not the enum.
 */
namespace IxlaRia
{
    public interface IGameCenterLoginStatusBroadcastHandler
    {
        void GameCenterLoginChanged(string status);
    }
}
