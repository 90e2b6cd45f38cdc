/*
 * Forces an immediate server sync of milestones and inventory after a purchase while a blocking
 * network spinner is shown. The command retains itself until the sync callback resolves, and only
 * the milestones result decides success. On failure it either shows an offline error dialog, whose
 * dismissal starts a background inventory sync, or just hides the spinner. The bool signal
 * parameter chooses between the two.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine.Utilities;
using BravoNor.NetworkRequest;
using strange.extensions.signal.impl;

namespace BravoNor.Purchasing
{
	public class SyncAfterPurchaseSignal : Signal<bool>
	{
	}

	public class SyncAfterPurchaseCommand : HeroesCommand
	{
		private const string NEED_INTERNET_TO_SYNC_LOC_KEY = "PURCHASE_ERROR_OFFLINE_BEFORE_SYNC";

		[Inject]
		public bool ShowErrorMessageOnFailureSignalParam { private get; set; }

		[Inject]
		public ISyncCoordinator ServerSyncCoordinator { private get; set; }

		[Inject]
		public ShowGenericErrorMessageBoxSignal ShowGenericErrorMessageBoxSignal { private get; set; }

		[Inject]
		public BackgroundInventorySyncer BackgroundInventorySyncer { private get; set; }

		[Inject]
		public ShowScreenBlockingNetworkRequestSpinnerSignal ShowNetworkRequestSpinnerSignal { private get; set; }

		[Inject]
		public HideScreenBlockingNetworkRequestSpinnerSignal HideNetworkRequestSpinnerSignal { private get; set; }

		public override void Execute()
		{
			Retain();
			ShowNetworkRequestSpinnerSignal.Dispatch();
			// Both requests are queued before SyncData triggers the sync, and each request passes
			// HandleComplete as its callback.
			ServerSyncCoordinator.RequestSyncLevel(SyncDataType.Milestones, SyncLevelRequired.ForceImmediate, HandleComplete);
			ServerSyncCoordinator.RequestSyncLevel(SyncDataType.Inventory, SyncLevelRequired.ForceImmediate, HandleComplete);
			ServerSyncCoordinator.SyncData();
		}

		private void HandleComplete(ServerSyncResults results)
		{
			// Only the milestones status is checked. If the entry is missing, value is left as
			// default(SyncStatus) and compared like any other status.
			results.SyncResults.TryGetValue(SyncDataType.Milestones, out var value);
			if (value != SyncStatus.Succeeded)
			{
				HandleFailed();
				return;
			}
			HideNetworkRequestSpinnerSignal.Dispatch();
			Release();
		}

		private void HandleFailed()
		{
			// With the flag set, the spinner stays up and the command stays retained until the
			// dialog is dismissed.
			if (ShowErrorMessageOnFailureSignalParam)
			{
				GenericErrorMessageBoxParameters messageBoxParameters = new GenericErrorMessageBoxParameters
				{
					AutomationId = "WentOfflineBeforeSyncingInventory",
					MessageText = "PURCHASE_ERROR_OFFLINE_BEFORE_SYNC",
					OnDialogDismissed = HandleDialogDismissed
				};
				ShowGenericErrorMessageBoxSignal.Dispatch(messageBoxParameters);
			}
			else
			{
				HideNetworkRequestSpinnerSignal.Dispatch();
				Release();
			}
		}

		private void HandleDialogDismissed()
		{
			HideNetworkRequestSpinnerSignal.Dispatch();
			BackgroundInventorySyncer.SyncInBackground();
			Release();
		}
	}
}
