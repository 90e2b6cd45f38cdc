/*
 * Signal carrying an AddEventPointsConfig for the event points command.
 */
namespace BravoNor.Inventory
{
    public class AddEventPointsToLocalPlayerInventorySignal : strange.extensions.signal.impl.Signal<AddEventPointsConfig> { }
}
