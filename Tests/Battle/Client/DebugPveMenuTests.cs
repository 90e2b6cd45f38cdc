using System;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.PVE;
using BravoNor.Tests.Quests;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // The debug menu's "Show PVE Menu" entry: the PvE test menu opens at the first node of the
    // shipped main progression path, the next game a test game.
    [Collection("EngineLoop")]
    public class DebugPveMenuTests : IDisposable
    {
        private readonly App App = new App();

        public void Dispose()
        {
            App.Dispose();
        }

        [Fact]
        public void TheDebugPveMenuOpensAtTheMainProgressionPathsFirstNode()
        {
            // A build with cheats on binds the debug menu's commands (DebugBinder picks CheatsBinder
            // by the build's defines, which are off in this build).
            new CheatsBinder().BindCommands(App.Context.commandBinder);

            App.Get<ShowDebugPVESignal>().Dispatch();
            App.RunFramesUntil(() => App.Get<ScreenLoader>().GetTopScreen()?.Name == "PVEMenu");

            Assert.Equal("PVEMenu", App.Get<ScreenLoader>().GetTopScreen().Name);
            Assert.Equal("MainProgressionPath", App.Get<GameConfig>().ProgressionNode.ProgressionName);
            Assert.Equal(0, App.Get<GameConfig>().ProgressionNode.NodeIndex);
            Assert.Equal(PveMode.Test, App.Get<MatchType>().GetPveMode());
        }
    }
}
