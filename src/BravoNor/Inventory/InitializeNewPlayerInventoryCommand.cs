/*
 * Treats the player as new when the local inventory's Cards is null or empty, and in that case
 * dispatches NewUserSignal. IdentityBinder maps that signal to InitializeNewUserInventoryCommand
 * and InitializePveEloCommand. This command writes no inventory itself.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using strange.extensions.injector.api;
using BravoNor.Multiplayer.Identity;

namespace BravoNor.Inventory
{
    public class InitializeNewPlayerInventoryCommand : TimedCommand
    {
        public InitializeNewPlayerInventoryCommand() { }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            private get;
            set;
        }

        [Inject]
        public NewUserSignal NewUserSignal
        {
            private get;
            set;
        }

        protected override void OnExecute()
        {
            PlayerInventory playerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();

            if (playerInventory.Cards == null || playerInventory.Cards.Count == 0)
            {
                NewUserSignal.Dispatch();
            }
        }
    }
}
