/*
 * A debug menu scope command that fills its entry set by handing it to the injected social entry
 * builder.
 */
using BravoNor.Application;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class SocialDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public SocialDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
