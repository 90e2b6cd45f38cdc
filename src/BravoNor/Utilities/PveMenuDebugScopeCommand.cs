/*
 * A debug menu scope command whose BuildEntries hook hands the entry set to the injected
 * PveMenuDebugEntrySetBuilder.
 */
using UnityEngine;
using BravoNor.Application;

namespace BravoNor.Utilities
{
    public class PveMenuDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public PveMenuDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
