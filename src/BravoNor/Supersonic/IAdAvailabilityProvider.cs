
/*
 * Answers whether video ad fulfillment is available and whether a placement has reached its daily
 * cap.
 */
namespace BravoNor.Supersonic
{
    public interface IAdAvailabilityProvider
    {
        bool IsVideoAdFulfillmentAvailable();
        bool IsDailyCapReached( string placementName );
    }
}
