/*
 * Status observer whose current status is read from NimbleNetwork.GetNetworkStatus on every call
 * to GetCurrentStatus, with no caching here.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.Network
{
	public class NimbleNetworkStatusObserver : PeriodicRefreshStatusObserver<NimbleBridge_Network.NimbleBridge_Network_Status>
	{
		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		public NimbleNetworkStatusObserver()
		{
		}
		
		public override NimbleBridge_Network.NimbleBridge_Network_Status GetCurrentStatus()
		{
			return NimbleNetwork.GetNetworkStatus ();
		}
	}
}
