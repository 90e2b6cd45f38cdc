using BravoNor.AutomationServer;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Effects;
using BravoNor.Game;
using BravoNor.Launcher;
using BravoNor.Tests.Game;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Battle.Client
{
    // The win-game cheat (the automation client's WinGame, the debug menu's win) in a PvE match as
    // the program starts it: once the match has started, the cheat, sent on a frame to the match's
    // context found in the scene as the automation handler finds it, has the opponent concede
    // through the match's local service, which ends the match for the player. The match is the
    // automated game of a build with cheats on.
    [Collection("EngineLoop")]
    public class WinGameCheatTests : CheatsBuildScene
    {
        [Fact]
        public void TheWinGameCheatWinsAPveMatchForThePlayer()
        {
            var game = AutomatedGame.ShowGame(AutomatedGame.StartApp());
            Assert.IsType<LocalPveGameContext>(game);
            bool sent = false;
            game.injectionBinder.GetInstance<GameStateUpdatedSignal>().AddListener(() =>
            {
                if (sent) return;
                sent = true;
                EngineLoop.Post(() => AutomationGameObjectUtils.GetBaseContext().injectionBinder.GetInstance<ConcedeForOpponentSignal>().Dispatch());
            });

            AutomatedGame.Play(game, 600);

            Assert.True(sent);
            var end = game.injectionBinder.GetInstance<GameFacade>().GetCurrentBlockingEffect();
            Assert.IsType<ConcedeEffect>(end);
            Assert.Equal(game.injectionBinder.GetInstance<GameModel>().OpponentPlayerId, end.PlayerId);
            Assert.True(game.injectionBinder.GetInstance<GameStateUtils>().IsGameOver());
        }
    }
}
