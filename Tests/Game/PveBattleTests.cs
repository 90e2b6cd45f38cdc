using System;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Game;
using BravoNor.Launcher;
using Xunit;

namespace BravoNor.Tests.Game
{
    // The app scene of a build with cheats on (the build's defines); after the test, the other
    // tests see a device build again (cheats off).
    public abstract class CheatsBuildScene : AppScene, IDisposable
    {
        protected CheatsBuildScene()
        {
            Program.PlayCheatsBuild();
        }

        void IDisposable.Dispose()
        {
            typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DefineReader());
            Dispose();
        }
    }

    // A PvE battle of the shipped automated node as the launcher's automated game starts it, in a
    // build with cheats on: the minimal scene's own start, the match asked for by the debug menu's
    // "Play automated game" entry and shown by ShowGameSignal, the game context that GameRoot
    // starts when the game screen puts the game prefab in the scene, the match started by the game
    // screen once shown, both heroes played by the computer through the rules until one dies, then
    // the game over flow.
    [Collection("EngineLoop")]
    public class PveBattleTests : CheatsBuildScene
    {
        [Fact]
        public void TheComputerPlaysBothHeroesUntilOneHeroDies()
        {
            var game = AutomatedGame.ShowGame(AutomatedGame.StartApp());
            Assert.IsType<LocalPveGameContext>(game);
            Assert.Equal(GameConfig.AUTOMATED_GAME_PROGRESSION_NAME, game.injectionBinder.GetInstance<GameConfig>().ProgressionNode.ProgressionName);

            var end = AutomatedGame.Play(game, AutomatedGame.MaxFrames);

            Assert.NotNull(end);
            var model = game.injectionBinder.GetInstance<GameModel>();
            var entities = game.injectionBinder.GetInstance<EntityModel>();
            int winner = end.PlayerId == model.LocalPlayerId ? model.OpponentPlayerId : model.LocalPlayerId;
            Assert.Contains(end.PlayerId, new[] { model.LocalPlayerId, model.OpponentPlayerId });
            Assert.True(entities.GetComponentByEntityId<Health>(end.PlayerId).CalculateHealth() <= 0);
            Assert.True(entities.GetComponentByEntityId<Health>(winner).CalculateHealth() > 0);
            // The game over flow puts the screen of the result over the board.
            string screen = end.PlayerId == model.LocalPlayerId ? ScreenName.PVE_YOU_LOST : ScreenName.PVE_YOU_WON;
            Assert.Equal(screen, AutomatedGame.ReportResult(game, end, 600));
            // Meanwhile the board replayed the whole history on the views the game prefab holds,
            // each hand view mapped to its player's hand.
            Assert.Equal(game.injectionBinder.GetInstance<History>().GetRecords().Count, game.injectionBinder.GetInstance<HistoryProcessorModel>().CurrentPositionInHistory);
            foreach (int player in new[] { model.LocalPlayerId, model.OpponentPlayerId })
                Assert.NotNull(game.injectionBinder.GetInstance<EntityViewMapper>().GetViewObject<HandViewComponent>(
                    PlayerUtils.GetHandEntityFromPlayer(entities.GetEntityById(player), entities).Id));
        }

        // The game over flow through the program's own flow to its end, after a won and after a
        // lost battle: the won or lost screen, the quest rollup, the empty screen the flow waits on
        // (it comes once the game screen has finished showing), the campaign map, then the next
        // battle after a win and the same battle again after a loss. The computer plays both heroes,
        // so battles are played, the program started again each time, until one ends as asked.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TheGameOverFlowRunsToTheNextBattleOrTheSameAgain(bool won)
        {
            for (int battle = 0; battle < 30; battle++)
            {
                if (battle > 0)
                {
                    Close();
                    Open();
                }
                var app = AutomatedGame.StartApp();
                var game = AutomatedGame.ShowGame(app);
                var end = AutomatedGame.Play(game, AutomatedGame.MaxFrames);
                if ((end.PlayerId != game.injectionBinder.GetInstance<GameModel>().LocalPlayerId) != won) continue;

                Assert.Equal(won ? ScreenName.PVE_YOU_WON : ScreenName.PVE_YOU_LOST, AutomatedGame.ReportResult(game, end, 600));
                Assert.Equal(new[] { "QuestRollupScreen", "PostGameHoldingTank", "PlantProgression", won ? "PlayNextBattleSignal" : "PlayPveBattleAgainSignal" },
                    AutomatedGame.FinishGameOverFlow(app, AutomatedGame.MaxFrames));
                return;
            }
            Assert.Fail("No battle of 30 ended " + (won ? "won" : "lost") + ".");
        }
    }
}
