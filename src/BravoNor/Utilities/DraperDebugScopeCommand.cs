/*
 * Debug menu scope command whose entries come entirely from the injected
 * DraperDebugEntrySetBuilder.
 */
using BravoNor.Application;
using BravoNor.Draper;

namespace BravoNor.Utilities
{
    public class DraperDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public DraperDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }

        public DraperDebugScopeCommand() { }
    }
}
