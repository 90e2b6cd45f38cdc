/*
 * A factory supplies the wrapper, which refreshes and lists catalog items and offers purchase,
 * item-grant, resume and finalize operations keyed by transaction id. Each operation reports
 * through one or more HeroesMtxTransactionCallback delegates. Purchase, grant and resume also
 * return a HeroesNimbleError directly, while FinalizeTransaction returns nothing and reports only
 * through its callback.
 */
namespace BravoNor.Application
{
	public interface HeroesNimbleMtxFactory
	{
		HeroesNimbleMtxWrapper GetInstance();
	}
	
	public interface HeroesNimbleMtxWrapper
	{
		void RefreshAvailableCatalogItems();
		global::NimbleBridge_MTXCatalogItem[] GetAvailableCatalogItems();
		HeroesNimbleError PurchaseItem(string sku, HeroesMtxTransactionCallback receiptCallback, HeroesMtxTransactionCallback purchaseCallback);
		HeroesNimbleError ItemGranted(string transactionId, global::NimbleBridge_MTXCatalogItem.Type itemType, HeroesMtxTransactionCallback callback);
		/// <summary>
		/// Takes one callback for each stage the other methods expose: receipt, purchase, item
		/// granted and finalize.
		/// </summary>
		HeroesNimbleError ResumeTransaction(string transactionId, HeroesMtxTransactionCallback receiptCallback, HeroesMtxTransactionCallback purchaseCallback, HeroesMtxTransactionCallback itemGrantedCallback, HeroesMtxTransactionCallback finalizeCallback);
		void FinalizeTransaction(string transactionId, HeroesMtxTransactionCallback callback);
		HeroesNimbleMtxTransaction[] GetRecoveredTransactions();
	}
}
