/*
 * Marks a UI behavior progress event complete when a purchase request ends, doing nothing when
 * Results are missing or Unknown.
 */
using strange.extensions.command.impl;
using BravoNor.Common;
using BravoNor.CopernicusEvents;

namespace BravoNor.Purchasing
{
  public class RecordPurchaseRequestCompletionUIBehaviorProgressCommand : Command
  {
    [Inject]
    public PurchaseRequest PurchaseRequest { private get; set; }

    [Inject]
    public UIBehaviorProgressTracker UIBehaviorProgressTracker { private get; set; }

    public override void Execute()
    {
      if (PurchaseRequest.Results == null || PurchaseRequest.Results.PurchaseRequestResult == Purchasing.PurchaseRequestResult.Unknown)
      {
        return;
      }

      // Success uses the SKU id as the event name; any other result uses its enum name, such as
      // "PlatformPurchaseUserCancel".
      var sku = PurchaseRequest.Results.PurchaseRequestResult == Purchasing.PurchaseRequestResult.Success ? PurchaseRequest.Results.SkuId : PurchaseRequest.Results.PurchaseRequestResult.ToString();

      UIBehaviorProgressTracker.CompleteEvent(sku, false);
    }
  }
}
