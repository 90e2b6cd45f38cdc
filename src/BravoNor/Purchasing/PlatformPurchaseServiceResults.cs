/*
 * Outcomes of a platform purchase, including ask-to-buy, cancel and several kinds of error.
 */
namespace BravoNor.Purchasing
{
    public enum PlatformPurchaseServiceResults
    {
        AskToBuy,
        UserCancel,
        ErrorNotCharged,
        ErrorDoNotMessage,
        Error,
        Success
    }
}
