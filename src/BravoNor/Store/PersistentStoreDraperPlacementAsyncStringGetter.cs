/*
 * Supplies the persistent store placement name to the single-ad placement getter it extends.
 */
using BravoNor.Draper;

namespace BravoNor.Store
{
    public class PersistentStoreDraperPlacementAsyncStringGetter : DraperPlacementSingleAdAsyncStringGetter
    {
        public override string GetPlacementName()
        {
            return DraperPlacementNames.PersistentStore;
        }
    }
}
