/*
 * Adds the inventory debug entries to a menu scope by passing the entry set to the injected
 * InventoryDebugEntrySetBuilder.
 */
using BravoNor.Utilities;

namespace BravoNor.Inventory
{
    public class InventoryDebugScopeCommand : AddDebugMenuScopeCommand
    {
        [Inject] public InventoryDebugEntrySetBuilder RelevantSet { private get; set; }

        protected override void BuildEntries( DebugMenuEntrySet entrySet )
        {
            RelevantSet.AddEntries(entrySet);
        }
    }
}
