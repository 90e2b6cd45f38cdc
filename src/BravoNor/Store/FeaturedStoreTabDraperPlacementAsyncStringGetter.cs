/*
 * Supplies the featured offers store placement name to the multiple-ads placement getter it
 * extends.
 */
using BravoNor.Draper;

namespace BravoNor.Store
{
    public class FeaturedStoreTabDraperPlacementAsyncStringGetter : DraperPlacementMultipleAdsAsyncStringGetter
    {
        public override string GetPlacementName()
        {
            return DraperPlacementNames.FeaturedOffersStore;
        }
    }
}
