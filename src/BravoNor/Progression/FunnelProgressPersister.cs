/*
 * Gives the file name "Funnel" to the identity-based base persister for FunnelPersistence records.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class FunnelProgressPersister : AbstractIdentityBasedPersister<FunnelPersistence>
    {
        protected override string GetFileName()
        {
            return "Funnel";
        }
    }
}
