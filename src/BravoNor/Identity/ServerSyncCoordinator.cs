/*
 * Gathers sync requests per data type in ServerSyncSet through RequestSyncLevel. Each run of
 * SyncData takes the whole set, dispatches one SyncRequest per data type on that type's signal and
 * counts the completions. Finish runs after the last completion comes in. Two flags keep runs from
 * overlapping: one marks a run in flight, the other remembers a SyncData that came meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor.Engine.Utilities;
using BravoNor.Quests;
using strange.extensions.signal.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Runs the requested syncs: each data type asked for above None goes to its sync command, and
	/// when all have reported, the results go to the requests' callbacks and then to the added
	/// actions. SyncData during a run starts another run once this one ends.
	/// </summary>
	public class ServerSyncCoordinator : ISyncCoordinator
	{
		[Inject]
		public ServerSyncSet ServerSyncSet { private get; set; }

		[Inject]
		public SyncPlayerInventorySignal SyncPlayerInventorySignal { private get; set; }

		[Inject]
		public SyncUserSignal SyncUserSignal { private get; set; }

		[Inject]
		public SyncQuestsSignal SyncQuestsSignal { private get; set; }

		[Inject]
		public SyncPvPSignal SyncPvPSignal { private get; set; }

		[Inject]
		public SyncDecksSignal SyncDecksSignal { private get; set; }

		[Inject]
		public SyncPurchaseHistorySignal SyncPurchaseHistorySignal { private get; set; }

		private readonly List<Action<ServerSyncResults>> SyncCompleteActions = new List<Action<ServerSyncResults>>();

		/// <summary>
		/// True from the first dispatch of a run until its last completion comes in.
		/// </summary>
		private bool SyncInProgress;

		private bool SyncRequestedDuringRun;

		public SyncDataType[] AllSyncDataTypes
		{
			// Enum.GetValues gives one entry per member, so members sharing a value would repeat;
			// Distinct keeps each value once.
			get { return ((SyncDataType[])Enum.GetValues(typeof(SyncDataType))).Distinct().ToArray(); }
		}

		public void RequestSyncLevel(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> syncCompletionCallback = null)
		{
			ServerSyncSet.Request(dataType, syncLevel, syncCompletionCallback);
		}

		public void SyncData()
		{
			if (SyncInProgress)
			{
				SyncRequestedDuringRun = true;
				return;
			}
			RunSync();
		}

		public void AddSyncCompleteAction(Action<ServerSyncResults> callback)
		{
			SyncCompleteActions.Add(callback);
		}

		public void RemoveSyncCompleteAction(Action<ServerSyncResults> callback)
		{
			SyncCompleteActions.Remove(callback);
		}

		private void RunSync()
		{
			Dictionary<SyncDataType, SyncLevelRequired> levels;
			List<Action<ServerSyncResults>> callbacks;
			// The set is emptied here, so requests made during this run wait for the next one.
			ServerSyncSet.Take(out levels, out callbacks);

			ServerSyncResults results = new ServerSyncResults();
			List<KeyValuePair<SyncDataType, SyncLevelRequired>> syncs = new List<KeyValuePair<SyncDataType, SyncLevelRequired>>();
			foreach (KeyValuePair<SyncDataType, SyncLevelRequired> level in levels)
			{
				// Types asked for only at None are dropped, and types never asked for are not in
				// levels at all.
				if (level.Value != SyncLevelRequired.None)
				{
					syncs.Add(level);
					results.SyncResults[level.Key] = SyncStatus.InProgress;
				}
			}

			if (syncs.Count == 0)
			{
				// With nothing to send, the callbacks and actions run at once with empty results,
				// and SyncInProgress stays false.
				Finish(results, callbacks);
				return;
			}

			// The flag is set before any dispatch, so a SyncData made from inside a sync command
			// is deferred. If every command completes during its own dispatch, Finish runs inside
			// this loop.
			SyncInProgress = true;
			int remaining = syncs.Count;
			foreach (KeyValuePair<SyncDataType, SyncLevelRequired> sync in syncs)
			{
				// The type is copied to a local so that each completion records its own data type
				// in the shared results.
				SyncDataType dataType = sync.Key;
				SyncRequest request = new SyncRequest(success =>
				{
					results.SyncResults[dataType] = success ? SyncStatus.Succeeded : SyncStatus.Failed;
					remaining--;
					if (remaining == 0)
					{
						// The flag is cleared before Finish, so a SyncData made from a callback
						// starts a new run at once.
						SyncInProgress = false;
						Finish(results, callbacks);
					}
				});
				request.LevelRequired = sync.Value;
				GetSignalFor(dataType).Dispatch(request);
			}
		}

		private void Finish(ServerSyncResults results, List<Action<ServerSyncResults>> callbacks)
		{
			foreach (Action<ServerSyncResults> callback in callbacks)
			{
				callback(results);
			}
			// The list is copied, so an action may add or remove actions while the loop runs.
			foreach (Action<ServerSyncResults> action in new List<Action<ServerSyncResults>>(SyncCompleteActions))
			{
				action(results);
			}

			// A callback may already have started a new run; that run's own Finish then handles
			// the deferred request.
			if (SyncRequestedDuringRun && !SyncInProgress)
			{
				SyncRequestedDuringRun = false;
				RunSync();
			}
		}

		private Signal<SyncRequest> GetSignalFor(SyncDataType dataType)
		{
			switch (dataType)
			{
				case SyncDataType.PlayerInventory:
					return SyncPlayerInventorySignal;
				case SyncDataType.User:
					return SyncUserSignal;
				case SyncDataType.Quests:
					return SyncQuestsSignal;
				case SyncDataType.PvP:
					return SyncPvPSignal;
				case SyncDataType.Decks:
					return SyncDecksSignal;
				// PurchaseHistory, and any type without a case above, goes to the purchase history
				// signal.
				default:
					return SyncPurchaseHistorySignal;
			}
		}
	}
}
