/*
 * Adds the PvP entries to a debug menu scope, first handing its injection binder to the builder,
 * which resolves instances through it while the entries are built.
 */
using BravoNor.Utilities;

namespace BravoNor.PVP
{
    public class PvpDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public PvpDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.InjectionBinder = injectionBinder;
            RelevantSet.AddEntries(entrySet);
        }
    }
}
