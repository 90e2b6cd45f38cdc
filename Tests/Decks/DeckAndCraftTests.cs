using System;
using System.IO;
using BravoNor.Crafting;
using BravoNor.DeckEditor;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Jobs 16 (edit decks) and 19 (craft a card), through the program's context: the deck
    // editor's saver writes to the player's files and the next start reads them back; the craft
    // broker's commit reaches CraftCardSignal's command, which prices it from the shipped card list.
    [Collection("EngineLoop")]
    public class DeckAndCraftTests : IDisposable
    {
        // From DataAssets/Cards/cards: BrambleWall is bought for 100 sparks and sold for 5.
        private const int BrambleWall = 3;

        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            Server.Dispose();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }

        [Fact]
        public void ADeckSavedInTheEditorIsReadBackAtTheNextStart()
        {
            string id;
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                id = client.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea").Id;
                DefaultDeckEditorDeckSaver saver = client.Get<DefaultDeckEditorDeckSaver>();
                saver.SetDeckId(id);
                saver.SaveOverDeck("Thorns", new[] { 3, 3, 4, 5 });
            }

            using (AppClient next = AppClient.Start(Folder, Server))
            {
                PlayerDeck read = next.Get<PlayerDeckProvider>().FindDeckById(id);
                Assert.Equal("Thorns", read.Name);
                Assert.Equal("Penelopea", read.HeroId);
                Assert.Equal(new[] { 3, 3, 4, 5 }, read.Cards);
                Assert.Same(read, next.Get<RecentDeckHelper>().GetRecentDeck(FactionType.Plants));
            }
        }

        [Fact]
        public void CraftingSpendsSparksAtTheCardsPriceAndAddsTheCopies()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                inventory.Sparks = 300;
                CraftBroker broker = client.Get<CraftBroker>();

                broker.StartCraftTransaction(BrambleWall);
                broker.TryBuy();
                broker.TryBuy();
                bool? committed = null;
                broker.CommitCurrentTransaction(ok => committed = ok);

                Assert.True(committed);
                Assert.Equal(2, inventory.Cards[BrambleWall]);
                Assert.Equal(100, inventory.Sparks);
                PlayerInventory delta = client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                Assert.Equal(2, delta.Cards[BrambleWall]);
                Assert.Equal(-200, delta.Sparks);
                PlayerInventory saved = client.Get<LocalPlayerInventoryPersister>().LoadOrCreate();
                Assert.Equal(2, saved.Cards[BrambleWall]);
                Assert.Equal(100, saved.Sparks);
            }
        }

        [Fact]
        public void CraftBeyondTheSparksOrCopiesOwnedChangesNothing()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                inventory.Sparks = 150;
                inventory.Cards[BrambleWall] = 1;
                CraftCardSignal craft = client.Get<CraftCardSignal>();
                var outcomes = new System.Collections.Generic.List<bool>();

                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = BrambleWall, amount = 2 }, OnCompletionArgIsSuccess = outcomes.Add });
                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = BrambleWall, amount = -2 }, OnCompletionArgIsSuccess = outcomes.Add });
                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = BrambleWall, amount = -1 }, OnCompletionArgIsSuccess = outcomes.Add });

                Assert.Equal(new[] { false, false, true }, outcomes);
                Assert.Equal(0, inventory.Cards[BrambleWall]);
                Assert.Equal(155, inventory.Sparks);
            }
        }
    }
}
