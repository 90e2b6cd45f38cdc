/*
 * Reads Unity's current internet reachability on each property access.
 */
using UnityEngine;

namespace BravoNor.Common
{
	public class UnityReachabilityDetector : IReachabilityDetector
	{
		public UnityReachabilityDetector(){}

		public bool IsOnWifi
		{
			// Only a local-area-network connection counts as Wi-Fi.
			get { return IsNetworkReachabilityState(NetworkReachability.ReachableViaLocalAreaNetwork); }
		}

		public bool IsOnline
		{
			// Any state except NotReachable counts as online, so carrier data is online but not
			// Wi-Fi.
			get { return !IsNetworkReachabilityState(NetworkReachability.NotReachable); }
		}

		private bool IsNetworkReachabilityState(NetworkReachability reachability)
		{
			return UnityEngine.Application.internetReachability == reachability;
		}
		
	}
}
