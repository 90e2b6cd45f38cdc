/*
 * Adds social cheat entries to the debug menu: one opens the social service's cheat menu, the
 * other starts an identity reconciliation data fetch for a fixed persona id.
 */
using BravoNor.Application;
using BravoNor.Social;
using BravoNor.Utilities;

namespace BravoNor.Identity
{
    public class SocialDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public SocialService SocialService { private get; set; }

        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            entrySet.AddActionEntry("Social/ Show Cheat Menu", SocialService.CheatShowMenu);
            AddFakeContactPgsForPlayerDataButton(entrySet);
        }

        private void AddFakeContactPgsForPlayerDataButton(DebugMenuEntrySet entrySet)
        {
            // The list is created once, when the entry is added, and captured by the action, so
            // every press passes this same list.
            var personaIds = new System.Collections.Generic.List<string> { "1000000000001" };
            entrySet.AddActionEntry("Social/Fake PGS call", () =>
            {
                SocialService.Cheat_StartFetchDataForIdentityReconciliationSignal(personaIds);
            });
        }
    }   
}
