/*
 * Loads the user, the local inventory and the inventory delta. It then requests a server sync for
 * every data type except Decks and starts the sync. If the local data has not reached
 * PlayerCreated, the sync must succeed. In that case the command stays retained and shows the
 * online-required message each time that signal fires. On completion it starts periodic syncing,
 * marks and persists the player as created, and releases. Otherwise only deltas are synced and the
 * command is not retained.
 */
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
namespace BravoNor.Identity
{
	public class InitializePlayerDataCommand : TimedCommand
	{
		[Inject]
		public LocalDataProvider LocalDataProvider
		{
			private get;
			set;
		}

		[Inject]
		public UserService UserService
		{
			private get;
			set;
		}

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder
		{
			private get;
			set;
		}

		[Inject]
		public LocalPlayerInventoryPersister PlayerInventoryPersister
		{
			private get;
			set;
		}

		[Inject]
		public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder
		{
			private get;
			set;
		}

		[Inject]
		public LocalPlayerInventoryDeltaPersister PlayerInventoryDeltaPersister
		{
			private get;
			set;
		}

		[Inject]
		public DecksHolder DecksHolder
		{
			private get;
			set;
		}

		[Inject]
		public DecksDeltaHolder DecksDeltaHolder
		{
			private get;
			set;
		}

		[Inject]
		public ISyncCoordinator ServerSyncCoordinator
		{
			private get;
			set;
		}

		[Inject]
		public PeriodicServerDataSyncer PeriodicServerDataSyncer
		{
			private get;
			set;
		}

		[Inject]
		public OnlineRequiredForServerSyncSignal OnlineRequiredForServerSyncSignal
		{
			private get;
			set;
		}

		[Inject]
		public ShowOnlineRequiredForServerSyncMessageSignal ShowOnlineRequiredForServerSyncMessageSignal
		{
			private get;
			set;
		}

		protected override void OnExecute()
		{
			UserService.LoadUser();
			PlayerInventoryHolder.SetLocalPlayerInventory(PlayerInventoryPersister.LoadOrCreate());
			PlayerInventoryDeltaHolder.SetLocalPlayerInventory(PlayerInventoryDeltaPersister.LoadOrCreate());
			bool needsFullSync = LocalDataProvider.GetLocalData().PlayerDataLevel < PlayerDataLevel.PlayerCreated;
			SyncLevelRequired desiredSyncLevel = needsFullSync ? SyncLevelRequired.MustSucceed : SyncLevelRequired.IfDelta;
			// HandleComplete releases the retained command, so it is attached only on the path
			// that retains.
			System.Action<ServerSyncResults> onComplete = needsFullSync ? HandleComplete : ((System.Action<ServerSyncResults>)null);
			for (int i = 0; i < ServerSyncCoordinator.AllSyncDataTypes.Length; i++)
			{
				// Decks are skipped here. For a player not yet created, the local decks are
				// instead cloned into the delta holder below.
				if (ServerSyncCoordinator.AllSyncDataTypes[i] != SyncDataType.Decks)
				{
					ServerSyncCoordinator.RequestSyncLevel(ServerSyncCoordinator.AllSyncDataTypes[i], desiredSyncLevel, onComplete);
				}
			}
			if (needsFullSync)
			{
				// The retain and the listener are set after the requests but before SyncData. That
				// way an online-required signal raised during the sync can reach HandleFailed.
				Retain();
				OnlineRequiredForServerSyncSignal.AddListener(HandleFailed);
			}
			if (NeedsFullDeckSync())
			{
				DecksDeltaHolder.SetLocalDeckDeltas(DecksHolder.GetLocalPlayerDecks().Clone());
			}
			ServerSyncCoordinator.SyncData();
		}

		private bool NeedsFullDeckSync()
		{
			return LocalDataProvider.GetLocalData().PlayerDataLevel < PlayerDataLevel.PlayerCreated;
		}

		private void HandleComplete(ServerSyncResults results)
		{
			PeriodicServerDataSyncer.Init();
			OnlineRequiredForServerSyncSignal.RemoveListener(HandleFailed);
			LocalDataProvider.GetLocalData().PlayerDataLevel = PlayerDataLevel.PlayerCreated;
			LocalDataProvider.PersistLocalData();
			Release();
		}

		private void HandleFailed()
		{
			ShowOnlineRequiredForServerSyncMessageSignal.Dispatch();
		}
	}
}
