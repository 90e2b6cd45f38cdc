using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using BravoNor.Tests.Common;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Opening booster packs, through the program's context: a pack bought for gems is rolled
    // on the game's server from the shipped pack data; the synced inventory holds its cards and the
    // pack itself, which is shown with those cards and, once opened, leaves the inventory.
    [Collection("EngineLoop")]
    public class PackOpeningTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void APackBoughtForGemsIsShownWithItsCardsAndThenLeavesTheInventory()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.ShowLandingScreen();
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().GemsEarned += 100;
                client.SyncInventory();
                var before = new Dictionary<int, int>(client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards);
                StoreTests.Buy(client, "StarterPack_gems", 100);
                client.SyncInventory();
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                UnopenedBoosterPack pack = Assert.Single(inventory.UnopenedBoosterPacks);
                // The starter pack's cards, less those the player holds at their limit (the Silver
                // cards of a new player's collection): one of its uncommons, each card now owned once more.
                int[] cards = pack.Contents.Select(content => int.Parse(content.Id)).ToArray();
                Assert.Equal("StarterPack", pack.PackTypeId);
                Assert.Contains(Assert.Single(cards), new[] { 3, 4, 9, 10 });
                Assert.All(cards, card => Assert.Equal(before.GetValueOrDefault(card) + 1, inventory.Cards[card]));
                PackOpeningScreenConfig? shown = null;
                client.Get<ShowPackOpeningScreenSignal>().AddListener(config => shown = config);
                var opened = new List<UnopenedBoosterPack>();
                client.Get<PackOpenedSignal>().AddListener(opened.Add);

                client.Get<InitializePackOpeningSceneFromPlayerInventorySignal>().Dispatch(new InitializePackOpeningSceneFromPlayerInventoryConfig());
                Func<PackOpeningFatStacksScreenView> screen = () => ScreenOpened.View<PackOpeningFatStacksScreenView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "PackOpeningScreen");
                client.RunUntil(() => screen() != null);
                Assert.Empty(Exceptions.All);
                Assert.NotNull(screen());
                // The screen's command marks the packs opened; they are cleared on the server by a
                // request of their own: a sync answered before it lands still holds the pack, the
                // next one does not.
                client.RunUntil(() =>
                {
                    client.SyncInventory();
                    return client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().UnopenedBoosterPacks.Count == 0;
                });

                Assert.Equal(cards.Select(card => card.ToString()), shown.Value.Packs.Single().Rewards.Select(reward => reward.AssetId));
                Assert.Equal(new[] { pack }, opened);
                Assert.Empty(client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().UnopenedBoosterPacks);
                Assert.Equal(before.GetValueOrDefault(cards[0]) + 1, client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards[cards[0]]);
                Assert.Empty(Exceptions.All);
            }
        }

        // A pack's panel, as the overlay's flow spins its pack, plays the pack's spin sound.
        [Fact]
        public void APackSpinningOnItsPanelPlaysTheSpinSound()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                var sounds = new List<string>();
                client.Get<GenericSoundSignal>().AddListener(sound => sounds.Add(sound.GetEvent()));
                var panel = new UnityEngine.GameObject("PackOpeningPanel");
                panel.transform.SetParent(((UnityEngine.GameObject)client.Context.contextView).transform, false);

                panel.AddComponent<PackOpeningPanelView>().SpinPack();

                Assert.Equal(new[] { "Play_PackOpening_PackSpin" }, sounds);
            }
        }
    }
}
