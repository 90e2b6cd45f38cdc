/*
 * Names two injection bindings for targeted-offer data sources: persistent store and featured.
 */
namespace BravoNor.Store
{
    public enum JsonTargetedOffersServiceNamedInjection
    {
        PersistentStoreDatasource,
        FeaturedOffersDatasource
    }
}
