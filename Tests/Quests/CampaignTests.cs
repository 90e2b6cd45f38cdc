using System;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Progression;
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
    }
}
