using UnityEngine;

namespace BravoNor.Application
{
	/// <summary>
	/// Wifi is on while the device reaches the internet over the local area network.
	/// </summary>
	public class WifiStatusObserver : PeriodicRefreshStatusObserver<WifiStatus>
	{
		public override WifiStatus GetCurrentStatus()
		{
			return UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? WifiStatus.On : WifiStatus.Off;
		}
	}
}
