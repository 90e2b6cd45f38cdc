using System;
using System.IO;
using System.Linq;
using BravoNor.Crafting;
using BravoNor.Decks;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Jobs 16 (edit decks) and 19 (craft a card), through the client's binders: the deck
    // provider saves to the player's files and a new client reads them back; the craft broker's
    // commit reaches CraftCardSignal's command, which prices it from the shipped card list.
    [Collection("EngineLoop")]
    public class DeckAndCraftTests : IDisposable
    {
        // From DataAssets/Cards/cards: BrambleWall is bought for 100 sparks and sold for 5.
        private const int BrambleWall = 3;

        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }

        // As InitializePlayerDataCommand loads the player's inventory and its delta.
        private static PlayerInventory LoadInventory(ClientContext client)
        {
            client.Get<PlayerInventoryHolder>().SetLocalPlayerInventory(client.Get<LocalPlayerInventoryPersister>().LoadOrCreate());
            client.Get<PlayerInventoryDeltaHolder>().SetLocalPlayerInventory(client.Get<LocalPlayerInventoryDeltaPersister>().LoadOrCreate());
            return client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
        }

        [Fact]
        public void SavedDeckIsReadBackByTheNextClient()
        {
            ClientContext client = ClientContext.Start(Folder);
            PlayerDeckProvider decks = client.Get<PlayerDeckProvider>();
            PlayerDeck deck = decks.CreateNewCustomDeck("Penelopea");
            deck.Cards.AddRange(new[] { 3, 3, 4, 5 });
            decks.MarkDeckAsModified(deck.Id);
            decks.PersistChanges();

            ClientContext next = ClientContext.Start(Folder);
            PlayerDeck read = next.Get<PlayerDeckProvider>().FindDeckById(deck.Id);
            Assert.NotNull(read);
            Assert.Equal(deck.Name, read.Name);
            Assert.Equal("Penelopea", read.HeroId);
            Assert.Equal(new[] { 3, 3, 4, 5 }, read.Cards);
            Assert.Equal(new[] { deck.Id }, next.Get<PlayerDeckProvider>().GetDeckIdsForHero("Penelopea"));
        }

        [Fact]
        public void CraftingSpendsSparksAtTheCardsPriceAndAddsTheCopies()
        {
            ClientContext client = ClientContext.Start(Folder);
            PlayerInventory inventory = LoadInventory(client);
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
            PlayerInventory saved = ClientContext.Start(Folder).Get<LocalPlayerInventoryPersister>().LoadOrCreate();
            Assert.Equal(2, saved.Cards[BrambleWall]);
            Assert.Equal(100, saved.Sparks);
        }

        [Fact]
        public void CraftBeyondTheSparksOrCopiesOwnedChangesNothing()
        {
            ClientContext client = ClientContext.Start(Folder);
            PlayerInventory inventory = LoadInventory(client);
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
