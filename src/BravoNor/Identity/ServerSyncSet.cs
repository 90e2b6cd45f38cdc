using System;
using System.Collections.Generic;
using BravoNor.Engine.Utilities;

namespace BravoNor.Identity
{
	/// <summary>
	/// The syncs asked for since the last run: the highest level asked for each data type, and the
	/// callbacks waiting for the run that includes them.
	/// </summary>
	public class ServerSyncSet
	{
		private Dictionary<SyncDataType, SyncLevelRequired> Levels = new Dictionary<SyncDataType, SyncLevelRequired>();

		private List<Action<ServerSyncResults>> Callbacks = new List<Action<ServerSyncResults>>();

		public virtual void Request(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> callback)
		{
			SyncLevelRequired currentLevel;
			if (!Levels.TryGetValue(dataType, out currentLevel) || syncLevel > currentLevel)
			{
				Levels[dataType] = syncLevel;
			}
			if (callback != null)
			{
				Callbacks.Add(callback);
			}
		}

		/// <summary>
		/// Hands over everything asked for so far and starts an empty set.
		/// </summary>
		public virtual void Take(out Dictionary<SyncDataType, SyncLevelRequired> levels, out List<Action<ServerSyncResults>> callbacks)
		{
			levels = Levels;
			callbacks = Callbacks;
			Levels = new Dictionary<SyncDataType, SyncLevelRequired>();
			Callbacks = new List<Action<ServerSyncResults>>();
		}
	}
}
