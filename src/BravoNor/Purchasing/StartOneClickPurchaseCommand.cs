/*
 * Runs a one-click purchase for a catalog SKU id. It announces the start, retains itself, fetches
 * the catalog and resolves the platform-specific SKU id. It then either asks the user to confirm a
 * gem spend or starts the purchase directly. The purchase goes out as a PurchaseRequest through
 * HandlePurchaseOrPopGemStoreSignal, and that request's completion callback leads to pack opening
 * or to the finished signal. Each end of the flow releases the command.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using BravoNor.PackOpening;
using strange.extensions.signal.impl;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
	using Catalog = ValidationAndParsing.Catalog;
	public class OneClickPurchaseFlowStartedSignal : Signal
	{
	}

	public class OneClickPurchaseFlowFinishedSignal : Signal
	{
	}

	public class StartOneClickPurchaseCommand : HeroesCommand
	{
		/// <summary>
		/// The platform-specific SKU id, resolved in the catalog callback. HandleStartPurchaseFlow
		/// reads it later, possibly only after the user confirms the dialog.
		/// </summary>
		private string PlatformIdentifier;

		[Inject]
		public string SkuId { private get; set; }

		[Inject]
		public CatalogService CatalogService { private get; set; }

		[Inject]
		public PurchasingPlatformProvider PurchasingPlatformProvider { private get; set; }

		[Inject]
		public ShowGenericYesNoMessageBoxSignal ShowGenericYesNoMessageBoxSignal { private get; set; }

		[Inject]
		public HandlePurchaseOrPopGemStoreSignal HandlePurchaseOrPopGemStoreSignal { private get; set; }

		[Inject]
		public UnopenedPacksService UnopenedPacksService { private get; set; }

		[Inject]
		public OneClickPurchaseFlowStartedSignal OneClickPurchaseFlowStartedSignal { private get; set; }

		[Inject]
		public OneClickPurchaseFlowFinishedSignal OneClickPurchaseFlowFinishedSignal { private get; set; }

		[Inject]
		public InitializePackOpeningSceneFromPlayerInventorySignal InitializePackOpeningSceneFromPlayerInventorySignal { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		[Inject]
		public LocalDataProvider LocalDataProvider { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug("MTX", string.Format("[StartOneClickPurchaseCommand] Execute for SkuId:{0}", SkuId));
			LocalDataProvider.GetLocalData().StoreEntrySource = "Draper";
			OneClickPurchaseFlowStartedSignal.Dispatch();
			// Retain keeps the command alive across the asynchronous catalog fetch and the dialog;
			// every end of the flow below calls Release.
			Retain();
			CatalogService.GetCatalog(OnGetCatalogCompletion);
		}

		private void OnGetCatalogCompletion(bool success, Catalog catalog)
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] OnGetCatalogCompletion success: " + success);
			// A failed catalog fetch ends the flow without a purchase, and no error is logged
			// here.
			if (!success)
			{
				HandleCompletionWithoutPurchase();
				return;
			}
			// The SKU is looked up by catalog SKU id, whereas TryPurchaseCommand resolves it by
			// platform identifier.
			Sku sku = catalog.GetSku(SkuId);
			if (sku == null)
			{
				ChannelLogger.LogError("MTX", string.Format("[StartOneClickPurchaseCommand] unable to get SkuID:{0} from catalog.", SkuId));
				HandleCompletionWithoutPurchase();
				return;
			}
			PlatformIdentifier = sku.GetSkuIdForPlatform(PurchasingPlatformProvider.GetPurchasingPlatform());
			// A null or empty id for the current purchasing platform ends the flow without a
			// purchase.
			if (string.IsNullOrEmpty(PlatformIdentifier))
			{
				ChannelLogger.LogError("MTX", string.Format("[StartOneClickPurchaseCommand] unable to get platform identifier for:{0} from sku.", SkuId));
				HandleCompletionWithoutPurchase();
			}
			else if (sku.Currency != "cash" && sku.Cost > 0)
			{
				// Only non-cash SKUs with a positive cost ask for confirmation. For example, a
				// gems SKU costing 100 shows the dialog, while a cash SKU or a cost of 0 starts
				// the purchase immediately.
				ShowConfirmationDialog();
			}
			else
			{
				HandleStartPurchaseFlow();
			}
		}

		private void ShowConfirmationDialog()
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] ShowConfirmationDialog start");
			// Yes continues into HandleStartPurchaseFlow and No into the cancel path, so the
			// command stays retained until one of the two buttons is tapped.
			GenericYesNoMessageBoxParameters yesNoParameters = new GenericYesNoMessageBoxParameters
			{
				MessageText = "PURCHASE_WITH_GEMS_MSG",
				YesButtonText = "PURCHASE_WITH_GEMS_CONFIRM_BTN",
				NoButtonText = "PURCHASE_WITH_GEMS_CANCEL_BTN",
				OnYesButtonTapped = HandleStartPurchaseFlow,
				OnNoButtonTapped = HandlePurchaseRequestCancelled
			};
			ShowGenericYesNoMessageBoxSignal.Dispatch(yesNoParameters);
		}

		private void HandlePurchaseRequestCancelled()
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] Cancelled");
			HandleCompletionWithoutPurchase();
		}

		private void HandleStartPurchaseFlow()
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] HandleStartPurchaseFlow");
			// The request carries only the platform id and a completion callback, and the command
			// stays retained until that callback runs.
			PurchaseRequest purchaseRequest = new PurchaseRequest
			{
				PlatformSkuId = PlatformIdentifier,
				PurchaseRequestCompleteCallback = HandleCompletionWithPossiblePurchase
			};
			HandlePurchaseOrPopGemStoreSignal.Dispatch(purchaseRequest);
		}

		/// <summary>
		/// The completion callback carries no result, so this method checks for unopened packs
		/// instead of relying on a success flag.
		/// </summary>
		private void HandleCompletionWithPossiblePurchase()
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] HandleCompletionWithPossiblePurchase");
			if (UnopenedPacksService.HasPacksToOpen())
			{
				// On this branch OneClickPurchaseFlowFinishedSignal is not dispatched; pack
				// opening takes over as an overlay.
				InitializePackOpeningSceneFromPlayerInventorySignal.Dispatch(new InitializePackOpeningSceneFromPlayerInventoryConfig
				{
					ShowAsOverlay = true
				});
			}
			else
			{
				OneClickPurchaseFlowFinishedSignal.Dispatch();
			}
			Release();
		}

		/// <summary>
		/// The shared end for a catalog failure, an unknown SKU, a missing platform id and a
		/// cancellation: it signals that the flow has finished and releases the command.
		/// </summary>
		private void HandleCompletionWithoutPurchase()
		{
			ChannelLogger.LogDebug("MTX", "[StartOneClickPurchaseCommand] HandleCompletionWithoutPurchase");
			OneClickPurchaseFlowFinishedSignal.Dispatch();
			Release();
		}
	}
}
