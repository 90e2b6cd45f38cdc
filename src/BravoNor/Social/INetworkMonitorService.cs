/*
 * Starts and stops monitoring of the network, one call each.
 */
namespace BravoNor.Social
{
    public interface INetworkMonitorService
    {
        void StartMonitor();
        void StopMonitor();
    }
}
