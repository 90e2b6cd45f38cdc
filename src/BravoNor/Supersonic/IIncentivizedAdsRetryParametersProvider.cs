/*
 * Supplies a single retry count for incentivized ad requests.
 */
namespace BravoNor.Supersonic
{
    public interface IIncentivizedAdsRetryParametersProvider
    {
        int GetRetryCount();
    }
}
