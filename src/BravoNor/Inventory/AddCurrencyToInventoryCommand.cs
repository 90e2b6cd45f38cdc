/*
 * Applies one currency amount to the balance of both the local inventory and the delta inventory
 * through CurrencyUtilities, then writes each inventory with its own persister. Currency and
 * Amount are injected values that arrive with the command, so this command relies on being bound
 * to a signal that carries both. Unlike the card command, it dispatches no inventory-modified
 * signal after writing.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;

namespace BravoNor.Inventory
{
    public class AddCurrencyToInventoryCommand : HeroesCommand
    {
        public AddCurrencyToInventoryCommand() : base() { }

        [Inject]
        public Currency Currency { private get; set; }

        [Inject]
        public int Amount { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        public override void Execute()
        {
            var playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var playerInventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();

            // The same amount goes to both inventories, so the delta balance moves in step with
            // the full balance.
            ChangeCurrencyBalance(playerInventory, Currency, Amount);
            ChangeCurrencyBalance(playerInventoryDelta, Currency, Amount);

            LocalPlayerInventoryPersister.Write(playerInventory);
            LocalPlayerInventoryDeltaPersister.Write(playerInventoryDelta);
        }

        private static void ChangeCurrencyBalance(PlayerInventory playerInventory, Currency currency, int amount)
        {
            CurrencyUtilities.AddCurrencyToBalance(playerInventory.Currencies, currency, amount);
        }
    }
}
