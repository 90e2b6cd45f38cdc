/*
 * Chooses an offer's expiration rule: None, from user install, or a fixed time.
 */
namespace BravoNor.Store
{
    public enum OfferExpirationType
    {
        None,
        FromUserInstall,
        FixedTime
    }
}
