/*
 * A plain data record of a platform purchase. Its public fields are set directly, with no
 * validation, and ToString prints every field.
 */
namespace BravoNor.Purchasing
{
    public class PurchaseReceipt
    {
        public string SynergyId;
        public PurchasePlatform Platform;
        public string DeviceId;
        public string PlatformSku;
        public string TransactionId;
        public string Receipt;
        public string AdditionalInfo;
        
        /// <summary>
        /// Fields print in an order different from their declaration, starting with TransactionId;
        /// null fields print as empty text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("PurchaseReceipt [TransactionId: {0}, AdditionalInfo: {1}, DeviceId: {2}, Platform: {3}, PlatformSku: {4}, Receipt: {5}, SynergyId: {6}]", 
                                TransactionId, AdditionalInfo, DeviceId, Platform, PlatformSku, Receipt, SynergyId);
        }
    }
}
