/*
 * Returns the bridge network status plus two boolean shortcuts, one for wifi and one for an ok
 * status.
 */
namespace BravoNor.Common
{
	public interface NimbleNetwork
	{
		NimbleBridge_Network.NimbleBridge_Network_Status GetNetworkStatus();
		bool IsNetworkWifi();
		bool IsNetworkStatusOk();
	}
}
