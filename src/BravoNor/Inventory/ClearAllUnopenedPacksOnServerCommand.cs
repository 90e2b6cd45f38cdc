/*
 * Asks PlayerInventoryService to mark the player's packs as opened, and keeps the command alive
 * until the service reports back.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Multiplayer.Identity;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class ClearAllUnopenedPacksOnServerCommand : HeroesCommand
    {
        public ClearAllUnopenedPacksOnServerCommand() { }

        [Inject]
        public PlayerInventoryService PlayerInventoryService
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        ///<summary>
        /// Clears the record of unopened packs from the players inventory.
        ///</summary>
        public override void Execute()
        {
            this.ChannelLogger.LogDebug("MTX", "[ClearAllUnopenedPacksOnServerCommand] Execute");
            // Retain keeps the command from being released when Execute returns.
            // HandleServiceCallComplete releases it whether the call succeeded or failed, because
            // the success flag is only logged.
            Retain();
            this.PlayerInventoryService.MarkPacksOpened(this.HandleServiceCallComplete);
        }

        public void HandleServiceCallComplete(bool success)
        {
            ChannelLogger.LogDebug("MTX", "[ClearAllUnopenedPacksOnServerCommand] HandleServiceCallComplete success:" + success);
            Release();
        }
    }
}
