/*
 * Supplies the identity-based persister base with the fixed file name it uses for ProgressionData.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class LocalPvEProgressPersister :
        AbstractIdentityBasedPersister<ProgressionData>
    {
        protected override string GetFileName()
        {
            return "ProgressionData";
        }
    }

}
