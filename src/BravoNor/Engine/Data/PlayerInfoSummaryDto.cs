/*
 * Wraps a purchase history summary that is created with the object, and prints it in braces for
 * logging.
 */
namespace BravoNor.Engine.Data
{
    public class PlayerInfoSummaryDto
    {
        public readonly PurchaseHistorySummary PurchaseHistorySummary = new PurchaseHistorySummary();

        public override string ToString()
        {
            return $"{{ PurchaseHistorySummary = {{ {PurchaseHistorySummary} }} }}";
        }
    }
}
