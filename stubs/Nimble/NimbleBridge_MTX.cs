// Stands in for the platform SDK's (Nimble) store billing: NimbleBridge_MTX, its catalog items and
// transactions. A plain stand-in with no store: the catalog is empty and a purchase is not paid:
// it ends with an error and nothing to grant. Only a test's own AcceptPaymentFor(sku) makes the
// next purchase of that sku paid.
using System;
using System.Collections.Generic;

public class NimbleBridge_MTXCatalogItem
{
	public enum Type
	{
		UNKNOWN,
		NONCONSUMABLE,
		CONSUMABLE,
		SUBSCRIPTION
	}

	private readonly string sku;

	internal NimbleBridge_MTXCatalogItem(string sku)
	{
		this.sku = sku;
	}

	public string GetSku() { return sku; }
	public string GetTitle() { return sku; }
	public string GetDescription() { return string.Empty; }
	public Type GetItemType() { return Type.CONSUMABLE; }
	public float GetPriceDecimal() { return 0; }
	public string GetPriceWithCurrencyAndFormat() { return string.Empty; }
	public string GetMetaDataUrl() { return string.Empty; }
	public string GetAdditionalInfo() { return string.Empty; }
}

public class NimbleBridge_MTXTransaction
{
	public enum Type
	{
		PURCHASE,
		RESTORE
	}

	public enum State
	{
		USER_INITIATED,
		WAITING_FOR_VERIFICATION,
		WAITING_FOR_GRANT,
		WAITING_FOR_CONSUMPTION,
		COMPLETE
	}

	private readonly string transactionId;
	private readonly string sku;
	private readonly double timestamp;
	internal State state;
	internal NimbleBridge_Error error = NimbleBridge_Error.None;
	internal string receipt = string.Empty;

	internal NimbleBridge_MTXTransaction(string transactionId, string sku)
	{
		this.transactionId = transactionId;
		this.sku = sku;
		timestamp = MarshalUtility.DateTimeToUnixTimeStamp(DateTime.UtcNow);
	}

	public string GetTransactionId() { return transactionId; }
	public string GetItemSku() { return sku; }
	public State GetTransactionState() { return state; }
	public Type GetTransactionType() { return Type.PURCHASE; }
	public float GetPriceDecimal() { return 0; }
	public double GetTimestamp() { return timestamp; }
	public string GetReceipt() { return receipt; }
	public string GetAdditionalInfo() { return string.Empty; }
	public NimbleBridge_Error GetError() { return error; }
}

public class NimbleBridge_MTX
{
	public const string REFRESH_CATALOG_FINISHED = "nimble.notification.mtx.refreshcatalogfinished";

	private static readonly NimbleBridge_MTX instance = new NimbleBridge_MTX();
	private readonly HashSet<string> paidSkus = new HashSet<string>();
	private readonly Dictionary<string, NimbleBridge_MTXTransaction> pending = new Dictionary<string, NimbleBridge_MTXTransaction>();
	private int nextTransaction = 1;

	public static NimbleBridge_MTX GetComponent()
	{
		return instance;
	}

	// For a test only: the next purchase of the sku is paid.
	public void AcceptPaymentFor(string sku)
	{
		paidSkus.Add(sku);
	}

	// The store has nothing for sale; the refresh itself succeeds.
	public void RefreshAvailableCatalogItems()
	{
		NimbleBridge_NotificationCenter.Post(REFRESH_CATALOG_FINISHED, new Dictionary<string, object> { { "result", "1" } });
	}

	public NimbleBridge_MTXCatalogItem[] GetAvailableCatalogItems()
	{
		return new NimbleBridge_MTXCatalogItem[0];
	}

	public NimbleBridge_Error PurchaseItem(string sku, MTXTransactionCallback receiptCallback, MTXTransactionCallback purchaseCallback)
	{
		var transaction = new NimbleBridge_MTXTransaction("stand-in-" + nextTransaction++, sku);
		if (paidSkus.Remove(sku))
		{
			transaction.state = NimbleBridge_MTXTransaction.State.WAITING_FOR_GRANT;
			transaction.receipt = transaction.GetTransactionId();
			pending[transaction.GetTransactionId()] = transaction;
			receiptCallback(transaction);
		}
		else
		{
			transaction.state = NimbleBridge_MTXTransaction.State.COMPLETE;
			transaction.error = new NimbleBridge_Error(NimbleBridge_Error.Code.UNKNOWN, "payment not made");
		}
		purchaseCallback(transaction);
		return NimbleBridge_Error.None;
	}

	public NimbleBridge_Error ItemGranted(string transactionId, NimbleBridge_MTXCatalogItem.Type itemType, MTXTransactionCallback callback)
	{
		NimbleBridge_MTXTransaction transaction;
		if (!pending.TryGetValue(transactionId, out transaction))
		{
			return new NimbleBridge_Error(NimbleBridge_Error.Code.UNKNOWN, "no transaction " + transactionId);
		}
		transaction.state = NimbleBridge_MTXTransaction.State.WAITING_FOR_CONSUMPTION;
		callback(transaction);
		return NimbleBridge_Error.None;
	}

	public void FinalizeTransaction(string transactionId, MTXTransactionCallback callback)
	{
		NimbleBridge_MTXTransaction transaction;
		if (pending.TryGetValue(transactionId, out transaction))
		{
			pending.Remove(transactionId);
		}
		else
		{
			transaction = new NimbleBridge_MTXTransaction(transactionId, string.Empty);
			transaction.error = new NimbleBridge_Error(NimbleBridge_Error.Code.UNKNOWN, "no transaction " + transactionId);
		}
		transaction.state = NimbleBridge_MTXTransaction.State.COMPLETE;
		callback(transaction);
	}

	// Paid transactions not yet finalized.
	public NimbleBridge_MTXTransaction[] GetRecoveredTransactions()
	{
		return new List<NimbleBridge_MTXTransaction>(pending.Values).ToArray();
	}

	public NimbleBridge_Error ResumeTransaction(string transactionId, MTXTransactionCallback receiptCallback, MTXTransactionCallback purchaseCallback,
		MTXTransactionCallback itemGrantedCallback, MTXTransactionCallback finalizeCallback)
	{
		NimbleBridge_MTXTransaction transaction;
		if (!pending.TryGetValue(transactionId, out transaction))
		{
			return new NimbleBridge_Error(NimbleBridge_Error.Code.UNKNOWN, "no transaction " + transactionId);
		}
		if (transaction.state == NimbleBridge_MTXTransaction.State.WAITING_FOR_GRANT)
		{
			purchaseCallback(transaction);
		}
		else
		{
			itemGrantedCallback(transaction);
		}
		return NimbleBridge_Error.None;
	}
}
