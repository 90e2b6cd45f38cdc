/*
 * Signal that carries CraftingData to crafting quest progress handlers.
 */
namespace BravoNor.Inventory
{
	public class ProgressCraftingQuestSignal : strange.extensions.signal.impl.Signal<CraftingData>
	{
	}
}
