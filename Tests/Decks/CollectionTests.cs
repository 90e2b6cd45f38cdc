using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Core.Utilities;
using BravoNor.CollectionScreen;
using BravoNor.Common;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Job 17 (browse the collection), through the program's context: the signal puts the
    // collection screen up, and its search finds the cards of the shipped list.
    [Collection("EngineLoop")]
    public class CollectionTests : IDisposable
    {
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
    }
}
