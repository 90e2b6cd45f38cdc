/*
 * Adds network entries to a debug menu. Every build gets an entry that shows the current network
 * status and refreshes. When the injected network is a ManualNimbleNetwork, it also adds one
 * action per status value that forces that status, plus a toggle that sets the Wi-Fi flag.
 * Otherwise it shows a read-only Wi-Fi label that refreshes, in place of the toggle.
 */
using BravoNor.Utilities;
using BravoNor.Common;
using System;

namespace BravoNor.Network
{
	public class NetworkDebugEntrySetBuilder : DebugEntrySetBuilder
	{
		#region Injections

		[Inject]
		public NimbleNetwork NimbleNetwork { private get; set; }

		#endregion

		public NetworkDebugEntrySetBuilder ()
		{
		}

		public void AddEntries(DebugMenuEntrySet entrySet)
		{
			AddCurrentNetworkStatus (entrySet);

			// The cast yields null for any other network implementation, and that null selects the
			// read-only branch.
			var manualNimbleNetwork = NimbleNetwork as ManualNimbleNetwork;

			if (manualNimbleNetwork != null) 
			{
				AddManualNimbleNetworkEntries (manualNimbleNetwork, entrySet);
				AddManualWiFiEntry (manualNimbleNetwork, entrySet);
			} 
			else 
			{
				AddWiFiInfoEntry (entrySet);
			}
		}

		private void AddCurrentNetworkStatus(DebugMenuEntrySet entrySet)
		{
			// The label comes from a delegate that reads the network status when it runs, not from
			// a fixed string.
			var currentNetworkStatusNode = entrySet.AddInfoEntry ("Network/Current Status", delegate {
				return string.Format ("Current Status: {0}", NimbleNetwork.GetNetworkStatus ());
			});

			currentNetworkStatusNode.AlwaysRefreshLabel = true;
		}
		
		private void AddManualNimbleNetworkEntries(ManualNimbleNetwork manualNimbleNetwork, DebugMenuEntrySet entrySet)
		{
			// Enum.GetValues returns an array of the enum type, so the loop adds one action entry
			// for each defined status value.
			var networkStatuses = Enum.GetValues (typeof(NimbleBridge_Network.NimbleBridge_Network_Status)) as NimbleBridge_Network.NimbleBridge_Network_Status[];

			foreach (var status in networkStatuses)
			{
				AddEntryForNetworkStatusChange (manualNimbleNetwork, status, entrySet);
			}
		}

		private void AddEntryForNetworkStatusChange(ManualNimbleNetwork manualNimbleNetwork, NimbleBridge_Network.NimbleBridge_Network_Status networkStatus, DebugMenuEntrySet entrySet)
		{
			// Each call captures its own status value, so every action sets exactly the status
			// that its menu path names.
			var newNetworkStatus = networkStatus;
			var newStatusEntryPath = string.Format ("Network/Set Current Status/{0}", newNetworkStatus);

			entrySet.AddActionEntry (newStatusEntryPath, delegate {
				manualNimbleNetwork.CurrentNetworkStatus = newNetworkStatus;
			});
		}

		private void AddManualWiFiEntry(ManualNimbleNetwork manualNimbleNetwork, DebugMenuEntrySet entrySet)
		{
			// The toggle's starting state is read once, at the time the entry is built.
			entrySet.AddToggleEntry ("Network/Is Network Wifi", manualNimbleNetwork.IsNetworkWifi (), delegate(bool newState) {
				manualNimbleNetwork.CurrentIsNetworkWifi = newState;
			});
		}

		private void AddWiFiInfoEntry(DebugMenuEntrySet entrySet)
		{
			var isNetworkWifiNode = entrySet.AddInfoEntry ("Network/Is Network Wifi", delegate {
				return string.Format ("Is Network Wifi: {0}", NimbleNetwork.IsNetworkWifi ());
			});

			isNetworkWifiNode.AlwaysRefreshLabel = true;
		}
	}
}
