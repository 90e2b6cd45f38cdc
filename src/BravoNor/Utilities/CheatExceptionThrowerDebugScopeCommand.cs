/*
 * Debug menu scope command that adds the exception and error cheat entries by passing its entry
 * set to the injected builder.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Utilities
{
    public class CheatExceptionThrowerDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public CheatExceptionThrowerDebugEntrySetBuilder CheatExceptionThrowerDebugEntrySetBuilder { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            CheatExceptionThrowerDebugEntrySetBuilder.AddEntries(entrySet);
        }
    }
}
