/*
 * Read-only adapter that exposes a bridge purchase transaction through HeroesNimbleMtxTransaction,
 * forwarding every getter to the bridge object given at construction. State and type come back as
 * the bridge's own enum types rather than translated values, so callers compare them against
 * NimbleBridge_MTXTransaction's enums.
 */
namespace BravoNor.Application
{
    public class HeroesNimbleMtxTransactionWrapper : HeroesNimbleMtxTransaction
    {
        private readonly NimbleBridge_MTXTransaction NimbleBridgeMtxTransaction;
        
        public HeroesNimbleMtxTransactionWrapper(NimbleBridge_MTXTransaction transaction)
        {
            NimbleBridgeMtxTransaction = transaction;
        }
        
        public string GetTransactionId()
        {
            return NimbleBridgeMtxTransaction.GetTransactionId();
        }

        public string GetItemSku()
        {
            return NimbleBridgeMtxTransaction.GetItemSku();
        }

        public NimbleBridge_MTXTransaction.State GetTransactionState()
        {
            return NimbleBridgeMtxTransaction.GetTransactionState();
        }

        public NimbleBridge_MTXTransaction.Type GetTransactionType()
        {
            return NimbleBridgeMtxTransaction.GetTransactionType();
        }

        public float GetPriceDecimal()
        {
            return NimbleBridgeMtxTransaction.GetPriceDecimal();
        }

        public double GetTimestamp()
        {
            return NimbleBridgeMtxTransaction.GetTimestamp();
        }

        public string GetReceipt()
        {
            return NimbleBridgeMtxTransaction.GetReceipt();
        }

        public string GetAdditionalInfo()
        {
            return NimbleBridgeMtxTransaction.GetAdditionalInfo();
        }

        /// <summary>
        /// A new HeroesNimbleErrorWrapper is created on every call, whether or not the transaction
        /// carries an error, so callers test IsNull on the result instead of checking for null.
        /// </summary>
        public HeroesNimbleError GetError()
        {
            return new HeroesNimbleErrorWrapper(NimbleBridgeMtxTransaction.GetError());
        }
    }
}
