using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Core.Utilities;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.DeckEditor;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.Tests.Common;
using BravoNor.UI;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Browsing the collection, through the program's context: the signal puts the
    // collection screen up, and its search finds the cards of the shipped list.
    [Collection("EngineLoop")]
    public class CollectionTests : IDisposable
    {
        // From DataAssets/Cards/cards: PodVolley is sold for 50 sparks.
        private const int PodVolley = 6;

        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void TheCollectionScreenIsShown()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<ShowCollectionScreenSignal>().Dispatch();
                DeckEditorInstantiatingView opened = null;
                client.RunUntil(() => (opened = ScreenOpened.View<DeckEditorInstantiatingView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "CollectionScreen")) != null);

                Assert.NotNull(opened);
                ScreenRequest screen = client.Get<ScreenLoader>().GetTopScreen();
                // The plants, the faction it opens on: the three the new player owns and the three to find.
                Func<string> shown = () => string.Join(" ", screen.RootGameObject.GetComponentsInChildren<CardGroupView>()
                    .SelectMany(group => Enumerable.Range(0, group.GetCardCount()).Select(i => group.GetViewConfiguration(group.GetCardHandleByIndex(i)).AutomationFindableId))
                    .OrderBy(id => id));
                Assert.Equal("card_1 card_2 card_3 card_4 card_5 card_6", shown());
                // The player types in the search box.
                var collection = screen.RootGameObject.GetComponentInChildren<CollectionScreenView>();
                collection.CardFilterView.CardFilterInputField.text = "oak";
                collection.HandleSearchTextEntered("oak");
                client.RunFrames(2);
                Assert.Equal("card_5", shown());
                // The collection's search box: every term must match a number (attack, health or
                // sun cost) or a text (name, description, type, class, set and rarity).
                var cards = new List<CardData>();
                client.Get<CardDataProvider>().GetAllCards(cards);
                CardTextSearch search = client.Get<CardTextSearch>();
                Func<string, string> find = text => string.Join(" ", cards.Where(card => search.Matches(card, text)).Select(card => card.PrefabName));
                Assert.Equal("OakTitan", find("oak"));
                Assert.Equal("BrambleWall OakTitan WreckingHulk", find("5"));
                Assert.Equal("OakTitan", find("5, titan"));
                Assert.Equal("", find("titan walker"));
            }
        }

        // The collection's "recycle extra cards": the copies past the deck's four are sold on the
        // game's server for their sparks, and the inventory sync brings the result.
        [Fact]
        public void TheExtraCopiesAreSoldForTheirSparksDownToTheDeckLimit()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventoryHolder holder = client.Get<PlayerInventoryHolder>();
                holder.GetLocalPlayerInventory().Cards[PodVolley] = 6;
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().Cards[PodVolley] = 6;
                client.SyncInventory();
                int sparks = holder.GetLocalPlayerInventory().Sparks;
                bool sold = false;
                client.Get<SellAllCardsSucceededSignal>().AddListener(() => sold = true);
                client.Get<ShowRecycleExtraCardsScreenSignal>().Dispatch();
                RecycleExtraCardsScreenView screen = null;
                client.RunUntil(() => (screen = ScreenOpened.View<RecycleExtraCardsScreenView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "RecycleExtraCardsPrompt")) != null);
                Assert.NotNull(screen);
                screen.RecycleExtrasButton.TapSignal.Dispatch();
                client.RunUntil(() => sold);

                Assert.True(sold);
                Assert.Equal(4, holder.GetLocalPlayerInventory().Cards[PodVolley]);
                Assert.Equal(sparks + 100, holder.GetLocalPlayerInventory().Sparks);
            }
        }
    }
}
