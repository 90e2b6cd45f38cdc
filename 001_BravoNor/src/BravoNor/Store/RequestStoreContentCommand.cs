using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Coordinator;
using BravoNor.Economy;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Network;
using BravoNor.Network.Protobuf;
using BravoNor.NoCatalogInBuildFlow;
using BravoNor.OfflineMode;
using BravoNor.Player;
using BravoNor.Purchasing;
using BravoNor.Quests;
using BravoNor.Quests.HUD;
using BravoNor.UI.View;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class RequestStoreContentCommand : HeroesCommand
    {
        [Inject]
        public StoreOffersService StoreOffersService { private get; set; }

        /// <summary>
        /// Only starts the async load; results come back through the offers-loaded or not-available
        /// signals.
        /// </summary>
        public override void Execute()
        {
            StoreOffersService.LoadPersistentStoreOffersAsync();
        }
    }
}
