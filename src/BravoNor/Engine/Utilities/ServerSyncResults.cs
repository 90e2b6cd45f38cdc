/*
 * Holds one sync status per kind of synced data, keyed by data type.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Utilities
{
	public class ServerSyncResults
	{
		public readonly Dictionary<SyncDataType, SyncStatus> SyncResults =
			new Dictionary<SyncDataType, SyncStatus>();
	}
}
