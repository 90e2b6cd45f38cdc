/*
 * Debug menu scope command whose entries all come from the injected purchasing entry set builder,
 * which adds them to the given set.
 */
using BravoNor.Utilities;

namespace BravoNor.Application
{
    public class PurchasingDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public PurchasingDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
