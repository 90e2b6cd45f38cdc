/*
 * Read-only view of one transaction: id, SKU, state and type from NimbleBridge_MTXTransaction,
 * price, timestamp, receipt, extra info and an error.
 */
namespace BravoNor.Application
{
	public interface HeroesNimbleMtxTransaction
	{
		string GetTransactionId();
		string GetItemSku();

		global::NimbleBridge_MTXTransaction.State GetTransactionState();
		global::NimbleBridge_MTXTransaction.Type GetTransactionType();
		float GetPriceDecimal();
		double GetTimestamp();
		string GetReceipt();
		string GetAdditionalInfo();
		HeroesNimbleError GetError();
	}
}
