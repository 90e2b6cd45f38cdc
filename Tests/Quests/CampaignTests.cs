using System;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Game;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The plant campaign (DataAssets/Progressions/Campaign_Plant_001, five nodes): showing Plant HQ
    // makes the first node without a win the playable one, so winning a node unlocks the next.
    [Collection("EngineLoop")]
    public class CampaignTests : IDisposable
    {
        private readonly App App = new App();

        public void Dispose()
        {
            App.Dispose();
        }

        [Fact]
        public void WinningANodeMakesTheNextOnePlayable()
        {
            var config = App.Get<GameConfig>();
            var wins = App.Get<PvEProgressTracker>();

            App.Get<ShowPlantHeadQuartersSignal>().Dispatch();
            Assert.Equal("Campaign_Plant_001", config.ProgressionNode.ProgressionName);
            Assert.Equal(0, config.ProgressionNode.NodeIndex);

            wins.RecordWin(config.ProgressionNode.ProgressionId, 0);
            wins.Save();
            App.Get<ShowPlantHeadQuartersSignal>().Dispatch();
            Assert.Equal(1, config.ProgressionNode.NodeIndex);
            Assert.False(config.ProgressionNode.IsBossNode);
        }

        // A node played from the map: with a valid deck selected, its pre-game narrative (none, in
        // the shipped node) is passed and the node goes on to the versus screen, with the hero and
        // deck the player picked.
        [Fact]
        public void ANodeChosenWithAValidDeckGoesOnToTheVersusScreen()
        {
            // The player owns the shipped plant recipe's cards and hero, so its recipe deck is valid
            // and Plant HQ selects it.
            PlayerInventory inventory = App.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
            inventory.Cards[1] = 4;
            inventory.Cards[2] = 4;
            inventory.Cards[3] = 2;
            inventory.Cards[6] = 2;
            inventory.Heroes["Penelopea"] = 1;
            bool versus = false;
            App.Get<ShowVersusScreenAndEnterGameSignal>().AddListener(() => versus = true);

            App.Get<ShowPlantHeadQuartersSignal>().Dispatch();
            App.Get<ShowWhatsAfterProgressionScreenSignal>().Dispatch(App.Get<GameConfig>().ProgressionNode);

            Assert.True(versus);
            Assert.Equal(App.Get<PreGamePlayerSelectionModel>().DeckId, App.Get<GameConfig>().PlayerSelectionData.DeckId);
            Assert.Equal("Penelopea", App.Get<GameConfig>().PlayerSelectionData.HeroId);
        }
    }
}
