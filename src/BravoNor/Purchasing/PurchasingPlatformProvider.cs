/*
 * Names the purchasing platform as a string.
 */
namespace BravoNor.Purchasing
{
    public interface PurchasingPlatformProvider
    {
        string GetPurchasingPlatform();
    }
}
