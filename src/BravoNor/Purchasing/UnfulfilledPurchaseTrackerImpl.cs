/*
 * Keeps an in-memory list of purchase receipts that are not yet fulfilled, keyed by TransactionId,
 * and announces changes through two signals. Registering a receipt whose TransactionId is already
 * listed does nothing. A new receipt fires the registered signal with that receipt and then the
 * changed signal. Removal drops every entry with a matching TransactionId and fires the changed
 * signal only if something was removed.
 */
using BravoNor.Engine;
using strange.extensions.signal.impl;
using System.Collections.Generic;

namespace BravoNor.Purchasing
{
	public class UnfulfilledReceiptRegisteredSignal : Signal<PurchaseReceipt>
	{
	}

	public class UnfulfilledPurchaseTrackingChangedSignal : Signal
	{
	}

	public class UnfulfilledPurchaseTrackerImpl : UnfulfilledPurchaseTracker
	{
		private readonly List<PurchaseReceipt> UnfulfilledPurchaseReceipts = new List<PurchaseReceipt>();

		[Inject]
		public UnfulfilledReceiptRegisteredSignal UnfulfilledReceiptRegisteredSignal { private get; set; }

		[Inject]
		public UnfulfilledPurchaseTrackingChangedSignal UnfulfilledPurchaseTrackingChangedSignal { private get; set; }

		[Inject]
		public ChannelLogger Logger { private get; set; }

		public IList<PurchaseReceipt> GetUnfulfilledPurchaseReceipts()
		{
			// Returns a copy, so callers can iterate it while receipts are registered or removed.
			List<PurchaseReceipt> list = new List<PurchaseReceipt>();
			list.AddRange(UnfulfilledPurchaseReceipts);
			return list;
		}

		public void RegisterUnfulfilledPurchaseReceipt(PurchaseReceipt receipt)
		{
			if (AddReceiptIfNotAlreadyRegistered(receipt))
			{
				UnfulfilledReceiptRegisteredSignal.Dispatch(receipt);
				UnfulfilledPurchaseTrackingChangedSignal.Dispatch();
			}
		}

		public void RemoveUnfulfilledPurchaseReceipt(PurchaseReceipt receipt)
		{
			Logger.LogDebug("MTX", "[UnfulfilledPurchaseTracker] RemoveReceipt (Id: " + receipt.TransactionId + ", Sku: " + receipt.PlatformSku + ")");
			// Entries are matched by TransactionId rather than by reference, so a different
			// receipt object with the same id still removes the entry.
			int num = UnfulfilledPurchaseReceipts.RemoveAll((PurchaseReceipt checkReceipt) => receipt.TransactionId == checkReceipt.TransactionId);
			if (num > 0)
			{
				UnfulfilledPurchaseTrackingChangedSignal.Dispatch();
			}
		}

		private bool AddReceiptIfNotAlreadyRegistered(PurchaseReceipt receipt)
		{
			Logger.LogDebug("MTX", "[UnfulfilledPurchaseTracker] AddReceipt (Id: " + receipt.TransactionId + ", Sku: " + receipt.PlatformSku + ")");
			if (UnfulfilledPurchaseReceipts.FindIndex((PurchaseReceipt candidate) => candidate.TransactionId == receipt.TransactionId) == -1)
			{
				UnfulfilledPurchaseReceipts.Add(receipt);
				return true;
			}
			return false;
		}
	}
}
