using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Progression;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Tests.Game
{
    // A PvE battle of the shipped automated node through the program's own contexts: the app
    // context made as the first scene makes it, the game context that GameRoot starts when the
    // game prefab is put in the scene, both heroes played by the computer through the rules.
    [Collection("EngineLoop")]
    public class PveBattleTests : IDisposable
    {
        private readonly string Work = Path.Combine(Path.GetTempPath(), "pve-battle-" + Guid.NewGuid().ToString("N"));

        public PveBattleTests()
        {
            EngineLoop.Reset();
            Context.firstContext = null;
            EngineLoop.SetFolders(Path.Combine(FindRepositoryRoot(), "001_BravoNor"), Path.Combine(Work, "persistent"), Path.Combine(Work, "cache"));
        }

        public void Dispose()
        {
            EngineLoop.Shutdown();
            EngineLoop.Reset();
            Context.firstContext = null;
            if (Directory.Exists(Work)) Directory.Delete(Work, true);
        }

        [Fact]
        public void TheComputerPlaysBothHeroesUntilOneHeroDies()
        {
            var rootObject = new GameObject("AppRoot");
            rootObject.SetActive(false);
            var view = rootObject.AddComponent<ContextView>();
            foreach (string name in BravoNor.Launcher.Program.AppRootSceneComponents)
                rootObject.AddComponent(typeof(AppContext).Assembly.GetType(name, true));
            rootObject.SetActive(true);
            // The app's bindings (as the minimal root makes the context, without the boot chain),
            // started with the boot's own steps that a game reads: an identity (the minimal root's),
            // the game's remote settings, the sound manager and the cards.
            var app = new AppContext(view, false);
            view.context = app;
            app.Start();
            var binder = app.injectionBinder;
            app.commandBinder.Bind<AppTestStartSignal>().To<SetFakeIdentityCommand>().To<CopyGatsDefaultLocalFileCommand>().To<BravoNor.Common.InitializeGatsCommand>().To<LaunchSoundManagerCommand>().To<LoadAllCardDataCommand>().InSequence();
            binder.GetInstance<AppTestStartSignal>().Dispatch();
            // The boot's player-data step first loads the local user (then syncs it with the server).
            binder.GetInstance<UserService>().LoadUser();

            // The match as the automated game cheat sets it up.
            binder.GetInstance<MatchType>().SetToPveMatch(BravoNor.PVE.PveMode.Test);
            var config = binder.GetInstance<GameConfig>();
            config.ProgressionNode = new ProgressionNode(GameConfig.AUTOMATED_GAME_PROGRESSION_NAME, 0, GameConfig.AUTOPLAY_PLANT_NODE_ID, 0);
            config.PlayerSelectionData.PlayerId = GameConfig.FAKE_LOCAL_PLAYER_ACCOUNT_ID;
            config.CheatPlayAsAI = true;
            config.LocalPlayerAIStrategy = PvpAIStrategy.Normal;

            // The job's signal: the selections are finalized and the game screen is loaded; its
            // prefab (not shipped) holds GameRoot, which is put in the scene here.
            binder.GetInstance<ShowGameSignal>().Dispatch();
            EngineLoop.Step();
            var gameRoot = new GameObject("PVEGame").AddComponent<GameRoot>();
            var game = (GameContext)gameRoot.context;
            bool ready = false;
            game.injectionBinder.GetInstance<GameSetupCompleteSignal>().AddListener(() => ready = true);
            for (int frame = 0; frame < 600 && !ready; frame++)
                EngineLoop.Step();
            Assert.True(ready, "the game's initialization did not complete");
            // The board's replay of the history builds card views from prefabs, which are not
            // shipped: a new game state goes on to the players' behaviour without it.
            game.commandBinder.Unbind<GameStateUpdatedSignal>();
            game.commandBinder.Bind<GameStateUpdatedSignal>().To<CachePlaysCommand>().To<SchedulePlayerBehaviorUpdateCommand>();
            gameRoot.SendStartGameSignal();

            var facade = game.injectionBinder.GetInstance<GameFacade>();
            for (int frame = 0; frame < 100000 && !(facade.GetCurrentBlockingEffect() is LoseEffect); frame++)
                EngineLoop.Step();

            var end = Assert.IsType<LoseEffect>(facade.GetCurrentBlockingEffect());
            var model = game.injectionBinder.GetInstance<GameModel>();
            var entities = game.injectionBinder.GetInstance<EntityModel>();
            int winner = end.PlayerId == model.LocalPlayerId ? model.OpponentPlayerId : model.LocalPlayerId;
            Assert.Contains(end.PlayerId, new[] { model.LocalPlayerId, model.OpponentPlayerId });
            Assert.True(entities.GetComponentByEntityId<Health>(end.PlayerId).CalculateHealth() <= 0);
            Assert.True(entities.GetComponentByEntityId<Health>(winner).CalculateHealth() > 0);
        }

        private static string FindRepositoryRoot()
        {
            for (var dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "BravoNor.csproj"))) return dir.FullName;
            throw new DirectoryNotFoundException("BravoNor.csproj");
        }
    }
}
