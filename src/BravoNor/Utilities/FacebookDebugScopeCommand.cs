/*
 * Debug-menu scope command that fills its entry set from the injected Facebook builder, which adds
 * nothing while no user is loaded.
 */
namespace BravoNor.Utilities
{
    using Cheats;
    using strange.extensions.injector.api;

    public class FacebookDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public FacebookDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
