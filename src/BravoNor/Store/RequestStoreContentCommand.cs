/*
 * Command that starts the asynchronous load of persistent store offers and returns without waiting
 * for the result.
 */
using BravoNor.Application;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.Network;
using BravoNor.Purchasing;
using BravoNor.Quests;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class RequestStoreContentCommand : HeroesCommand
    {
        [Inject]
        public StoreOffersService StoreOffersService { private get; set; }

        public override void Execute()
        {
            StoreOffersService.LoadPersistentStoreOffersAsync();
        }
    }
}
