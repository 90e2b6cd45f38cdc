using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Engine.Data;
using BravoNor.Inventory;
using BravoNor.PackOpening;
using BravoNor.Purchasing;
using BravoNor.Store;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Job 21 (open booster packs), through the program's context: the packs the player's synced
    // inventory holds are shown with their cards, and once opened they leave the inventory.
    [Collection("EngineLoop")]
    public class PackOpeningTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void AnUnopenedPackIsShownWithItsCardsAndThenLeavesTheInventory()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.ShowLandingScreen();
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                // As a sync leaves a bought pack: its cards owned, the pack itself still unopened.
                var pack = new UnopenedBoosterPack { PackTypeId = "StarterPack" };
                pack.Contents.Add(new BoosterPackContents { Type = InventoryType.CARD, Id = "2" });
                pack.Contents.Add(new BoosterPackContents { Type = InventoryType.CARD, Id = "9" });
                inventory.UnopenedBoosterPacks.Add(pack);
                inventory.Cards[2] = 1;
                inventory.Cards[9] = 1;
                PackOpeningScreenConfig? shown = null;
                client.Get<ShowPackOpeningScreenSignal>().AddListener(config => shown = config);
                var opened = new List<UnopenedBoosterPack>();
                client.Get<PackOpenedSignal>().AddListener(opened.Add);

                client.Get<InitializePackOpeningSceneFromPlayerInventorySignal>().Dispatch(new InitializePackOpeningSceneFromPlayerInventoryConfig());
                client.Get<MarkAllUnopenedPacksAsOpenedSignal>().Dispatch();

                Assert.Equal(new[] { "2", "9" }, shown.Value.Packs.Single().Rewards.Select(reward => reward.AssetId));
                Assert.Equal(new[] { pack }, opened);
                Assert.Empty(inventory.UnopenedBoosterPacks);
                Assert.Equal(1, inventory.Cards[9]);
            }
        }
    }
}
