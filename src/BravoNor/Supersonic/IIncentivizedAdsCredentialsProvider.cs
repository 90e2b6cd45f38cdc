/*
 * Exposes an app key string through a read-only property.
 */
namespace BravoNor.Supersonic
{
    public interface IIncentivizedAdsCredentialsProvider
    {
        string SupersonicAppKey { get; }
    }
}
