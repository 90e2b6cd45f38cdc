/*
 * Fills a debug menu scope with the in-game entries by handing its entry set to the injected game
 * entry builder.
 */
namespace BravoNor.Utilities
{
    public class AddGameDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject]
        public GameDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries(DebugMenuEntrySet entrySet)
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
