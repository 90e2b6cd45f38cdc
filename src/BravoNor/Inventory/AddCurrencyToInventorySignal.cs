/*
 * Signal carrying a currency and an integer amount for balance changes.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class AddCurrencyToInventorySignal : strange.extensions.signal.impl.Signal<Currency, int> { }
}
