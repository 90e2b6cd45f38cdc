/*
 * Reports whether the rewarded ad feature is enabled.
 */
namespace BravoNor.Supersonic
{
    public interface ISupersonicFeatureThrottle
    {
        bool IsSupersonicEnabled();
    }
}
