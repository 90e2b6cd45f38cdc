using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Core.Utilities;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.UI;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Job 17 (browse the collection), through the program's context: the signal puts the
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
                client.RunFrames(30);

                Assert.Equal("CollectionScreen", client.Get<ScreenLoader>().GetTopScreen().Name);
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
                // The screen's prefab holds its view.
                EngineLoop.PrefabContents["Prefabs/UI/RecycleExtraCardsScreen"] = prefab => prefab.AddComponent<RecycleExtraCardsScreenView>();
                client.Get<ShowRecycleExtraCardsScreenSignal>().Dispatch();
                client.RunFrames(5);

                ScreenRequest screen = client.Get<ScreenLoader>().GetTopScreen();
                Assert.Equal("RecycleExtraCardsPrompt", screen.Name);
                screen.RootGameObject.GetComponentInChildren<RecycleExtraCardsScreenView>().RecycleExtrasButton.TapSignal.Dispatch();
                client.RunUntil(() => sold);

                Assert.True(sold);
                Assert.Equal(4, holder.GetLocalPlayerInventory().Cards[PodVolley]);
                Assert.Equal(sparks + 100, holder.GetLocalPlayerInventory().Sparks);
            }
        }
    }
}
