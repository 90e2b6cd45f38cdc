/*
 * Names the file under which the inherited persister stores UIBehaviorProgressPersistence records.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Identity;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorProgressPersister : AbstractIdentityBasedPersister<UIBehaviorProgressPersistence>
    {
        protected override string GetFileName()
        {
            return "UIBehaviorProgress";
        }
    }
}
