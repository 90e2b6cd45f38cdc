using System;
using BravoNor.Application;
using BravoNor.Cheats.Automation;
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using strange.extensions.context.impl;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Launcher
{
    // The automated game player's scene, headless: the app context under the first scene's root
    // object, the match as the automated game cheat sets it up, and the game prefab's root, whose
    // game context plays both heroes by the computer through the rules until a hero dies.
    public static class AutomatedGame
    {
        public const int MaxFrames = 100000;

        // The app's bindings (as the minimal root makes the context, without the boot chain),
        // started with the boot's own steps that a game reads: an identity (the minimal root's),
        // the remote settings, the server address, the sound manager, the cards, the quest
        // progress and the player's data.
        public static AppContext StartApp()
        {
            Program.MakeMainCamera();
            var rootObject = new GameObject("AppRoot");
            rootObject.SetActive(false);
            var view = rootObject.AddComponent<ContextView>();
            foreach (string name in Program.AppRootSceneComponents)
                rootObject.AddComponent(typeof(AppContext).Assembly.GetType(name, true));
            rootObject.SetActive(true);
            var app = new AppContext(view, false);
            view.context = app;
            app.Start();
            app.commandBinder.Bind<AppTestStartSignal>().To<SetFakeIdentityCommand>().To<CopyGatsDefaultLocalFileCommand>()
                .To<InitializeGatsCommand>().To<BindMultiplayerConfigUrlsCommand>().To<LaunchSoundManagerCommand>().To<LoadAllCardDataCommand>()
                .To<BravoNor.Quests.LoadLocalQuestProgressCommand>().InSequence();
            app.injectionBinder.GetInstance<AppTestStartSignal>().Dispatch();
            // The boot's player-data step first loads the local user and inventory (then syncs
            // them with the server).
            app.injectionBinder.GetInstance<UserService>().LoadUser();
            app.injectionBinder.GetInstance<PlayerInventoryHolder>().SetLocalPlayerInventory(
                app.injectionBinder.GetInstance<LocalPlayerInventoryPersister>().LoadOrCreate());
            return app;
        }

        // The automated game cheat's match (the shipped auto-play node, the local hero played by
        // the computer), then the job's signal: the selections are finalized and the game screen
        // is loaded; its prefab (not shipped) holds the game's root, which is put in the scene.
        public static MVCSContext ShowGame(AppContext app, Type gameRoot)
        {
            app.injectionBinder.GetInstance<MatchType>().SetToPveMatch(BravoNor.PVE.PveMode.Test);
            var config = app.injectionBinder.GetInstance<GameConfig>();
            config.ProgressionNode = new ProgressionNode(GameConfig.AUTOMATED_GAME_PROGRESSION_NAME, 0, GameConfig.AUTOPLAY_PLANT_NODE_ID, 0);
            config.PlayerSelectionData.PlayerId = GameConfig.FAKE_LOCAL_PLAYER_ACCOUNT_ID;
            config.CheatPlayAsAI = true;
            config.LocalPlayerAIStrategy = PvpAIStrategy.Normal;
            app.injectionBinder.GetInstance<ShowGameSignal>().Dispatch();
            EngineLoop.Step();
            var root = (ContextView)new GameObject(gameRoot.Name).AddComponent(gameRoot);
            return (MVCSContext)root.context;
        }

        // Runs the game's initialization, starts the match as the game screen does and steps the
        // frames until a hero loses. The board's replay of the history builds card views from
        // prefabs, which are not shipped: a new game state goes on to the players' behaviour
        // without it. Null when no hero lost within the frames.
        public static LoseEffect Play(MVCSContext game, int frames)
        {
            bool ready = false;
            game.injectionBinder.GetInstance<GameSetupCompleteSignal>().AddListener(() => ready = true);
            for (int frame = 0; frame < frames && !ready; frame++)
                EngineLoop.Step();
            if (!ready) return null;
            game.commandBinder.Unbind<GameStateUpdatedSignal>();
            game.commandBinder.Bind<GameStateUpdatedSignal>().To<CachePlaysCommand>().To<SchedulePlayerBehaviorUpdateCommand>();
            game.injectionBinder.GetInstance<StartGameSignal>().Dispatch();
            var facade = game.injectionBinder.GetInstance<GameFacade>();
            for (int frame = 0; frame < frames && !(facade.GetCurrentBlockingEffect() is LoseEffect); frame++)
                EngineLoop.Step();
            return facade.GetCurrentBlockingEffect() as LoseEffect;
        }

        // The result as the board's game over animation reports it once a hero lost, which starts
        // the game over flow; the frames run until the won or lost screen is over the board.
        public static string ReportResult(MVCSContext game, LoseEffect end, int frames)
        {
            if (end.PlayerId == game.injectionBinder.GetInstance<GameModel>().LocalPlayerId)
                game.injectionBinder.GetInstance<GameLostSignal>().Dispatch(MatchResult.Loss);
            else
                game.injectionBinder.GetInstance<GameWonSignal>().Dispatch(MatchResult.Win);
            var screens = game.injectionBinder.GetInstance<ScreenLoader>();
            for (int frame = 0; frame < frames && !IsGameOverScreen(screens.GetTopScreen()); frame++)
                EngineLoop.Step();
            return screens.GetTopScreen() == null ? null : screens.GetTopScreen().Name;
        }

        private static bool IsGameOverScreen(ScreenRequest screen)
        {
            return screen != null && (screen.Name == ScreenName.PVE_YOU_WON || screen.Name == ScreenName.PVE_YOU_LOST);
        }

        public static int Run(int frames)
        {
            EngineLoop.Paced = false;
            var game = ShowGame(StartApp(), typeof(AutomatedGamePlayerRoot));
            LoseEffect end = Play(game, frames);
            if (end == null)
            {
                Console.WriteLine("No hero lost within " + frames + " frames.");
                return 1;
            }
            var model = game.injectionBinder.GetInstance<GameModel>();
            var entities = game.injectionBinder.GetInstance<EntityModel>();
            int winner = end.PlayerId == model.LocalPlayerId ? model.OpponentPlayerId : model.LocalPlayerId;
            Console.WriteLine(string.Format("The {0} wins with {1} health; the {2} is down to {3}.",
                Describe(model, winner), entities.GetComponentByEntityId<Health>(winner).CalculateHealth(),
                Describe(model, end.PlayerId), entities.GetComponentByEntityId<Health>(end.PlayerId).CalculateHealth()));
            Console.WriteLine("Game over screen: " + ReportResult(game, end, frames));
            return 0;
        }

        private static string Describe(GameModel model, int player)
        {
            return (player == model.LocalPlayerId ? "local player" : "opponent") + " (player " + player + ")";
        }
    }
}
