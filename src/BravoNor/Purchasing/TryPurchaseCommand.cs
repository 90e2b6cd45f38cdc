/*
 * Routes a purchase request to the real or the cheat purchase flow after resolving its SKU from
 * the catalog by platform identifier. It retains itself across the catalog fetch and releases on
 * every outcome. It drops the request without a message when the fetch fails or the SKU is
 * unknown.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using ValidationAndParsing;

namespace BravoNor.Purchasing
{
	using Catalog = ValidationAndParsing.Catalog;
	public class TryPurchaseCommand : HeroesCommand
	{
		[Inject]
		public PurchaseRequest PurchaseRequest { private get; set; }

		[Inject]
		public CatalogService CatalogService { private get; set; }

		[Inject]
		public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

		[Inject]
		public InitiatePurchaseSignal InitiatePurchaseSignal { private get; set; }

		[Inject]
		public InitiateCheatPurchaseSignal InitiateCheatPurchaseSignal { private get; set; }

		[Inject]
		public ShowCheatPurchaseFlowSelectorSignal ShowCheatPurchaseFlowSelectorSignal { private get; set; }

		[Inject]
		public DebugConfig DebugConfig { private get; set; }

		[Inject]
		public ChannelLogger ChannelLogger { private get; set; }

		public override void Execute()
		{
			ChannelLogger.LogDebug("MTX", "[TryPurchaseCommand] Execute");
			Retain();
			CatalogService.GetCatalog(OnGetCatalogCompletion);
		}

		private void OnGetCatalogCompletion(bool success, Catalog catalog)
		{
			ChannelLogger.LogDebug("MTX", string.Format("[TryPurchaseCommand] OnGetCatalogCompletion success: {0}", success));
			if (!success)
			{
				Release();
				return;
			}
			Sku skuFromPlatformIdentifier = catalog.GetSkuFromPlatformIdentifier(PurchaseRequest.PlatformSkuId);
			if (skuFromPlatformIdentifier == null)
			{
				Release();
				return;
			}
			// The cheat flow applies when UseCheatsPurchaseFlow is on, or for cash SKUs when
			// AlwaysUseCheatsPurchaseFlowForCashPurchases is on. For example, a gems SKU with only
			// the second flag set takes the real flow.
			if (DebugConfig.UseCheatsPurchaseFlow || (DebugConfig.AlwaysUseCheatsPurchaseFlowForCashPurchases && skuFromPlatformIdentifier.Currency == "cash"))
			{
				ChannelLogger.LogDebug("MTX", "[TryPurchaseCommand] OnGetCatalogCompletion using cheats flow");
				// Non-cash cheat purchases skip the selector: the flow is preset to Success and
				// starts at once. Cash purchases let the user pick an outcome in the selector,
				// which receives the platform SKU id.
				if (skuFromPlatformIdentifier.Currency != "cash")
				{
					CheatPurchaseFlowContext.ConfigureFlow(CheatPurchaseFlowResult.Success, 1f);
					InitiateCheatPurchaseSignal.Dispatch();
				}
				else
				{
					ShowCheatPurchaseFlowSelectorSignal.Dispatch(PurchaseRequest.PlatformSkuId);
				}
			}
			else
			{
				ChannelLogger.LogDebug("MTX", "[TryPurchaseCommand] OnGetCatalogCompletion using real flow");
				InitiatePurchaseSignal.Dispatch(PurchaseRequest);
			}
			// Release runs after the dispatch, so the command ends once the chosen flow has been
			// handed off.
			Release();
		}
	}
}
