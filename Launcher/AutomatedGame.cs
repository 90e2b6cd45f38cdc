using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Effects;
using BravoNor.Core.Utilities;
using BravoNor.Game;
using BravoNor.Inventory;
using strange.extensions.context.impl;
using UnityEngine;
using AppContext = BravoNor.Application.AppContext;

namespace BravoNor.Launcher
{
    // The automated game player's run, headless: the minimal scene, whose root (AppMinimalRoot)
    // starts the app with its own start sequence; the match as the automated game cheat sets it up,
    // shown by the program's ShowGameSignal; the game prefab that the game screen loads holds the
    // game's root and its game view, whose game context plays both heroes by the computer through
    // the rules until a hero dies; then the game over flow.
    public static class AutomatedGame
    {
        public const int MaxFrames = 100000;

        // The PvE game screen's prefab (PVEGameLoadableScreenBuilder), not shipped.
        public const string GamePrefab = "Prefabs/UI/Game/PVEGame";

        // The minimal scene: its root view, the components AppContext looks up on the root object,
        // and the authorable inventory holder that the minimal root's inventory proxy forwards to
        // (its Inspector list empty). The frames run until the start sequence loaded the cards.
        public static AppContext StartApp()
        {
            // The caller's thread is the engine's main thread: the web callbacks come on its frames.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            NimbleBridge_NexusService.GetComponent().SignIn(new NimbleBridge_NexusPersona { personaId = "1001", displayName = "Player" }, "token-1001");
            Program.MakeMainCamera();
            var root = (AppMinimalRoot)Program.OpenFirstScene("AppMinimalRoot", typeof(AppMinimalRoot), true);
            root.gameObject.AddComponent<AuthorableInventoryHolder>().CardInventory = new List<AuthorableInventoryHolder.CardEntry>();
            var app = (AppContext)root.context;
            var cards = new List<CardData>();
            for (int frame = 0; frame < 3000 && cards.Count == 0; frame++)
            {
                EngineLoop.Step();
                app.injectionBinder.GetInstance<CardDataProvider>().GetAllCards(cards);
            }
            for (int frame = 0; frame < 10; frame++) EngineLoop.Step();
            // What the game reads that the minimal start leaves out (the full boot's
            // InitializePlayerDataCommand and BindMultiplayerConfigUrlsCommand do it): the local
            // user, whose tags InitializeGameStateCommand reads (FeatureUnlockUtils.IsMulliganUnlocked),
            // and the server addresses' MultiplayerUrlFactory, which the lost and won chains'
            // UpdateEloCommand needs (EloCommandDecider injects the PvP executable too).
            app.injectionBinder.GetInstance<BravoNor.Identity.UserService>().LoadUser();
            var urls = (BindMultiplayerConfigUrlsCommand)app.injectionBinder.injector.Inject(new BindMultiplayerConfigUrlsCommand());
            urls.Execute();
            return app;
        }

        // The automated game, asked for as the debug menu's "Performance/Play automated game" entry
        // asks it in a build with cheats on (PlayAutomatedGameSignal: the auto-play node, the local
        // hero played by the computer, the game shown by ShowGameSignal). The minimal root's node
        // and deck services are its configurable test doubles: they are given the shipped node and
        // its decks, as a test configures them. The game prefab's placeholder holds the game's root
        // view, the game UI prefab's the game view and the board (HoldBoard); the frames run until
        // the game's root is in the scene.
        public static MVCSContext ShowGame(AppContext app)
        {
            var shippedNodes = (JsonNodeDataService)app.injectionBinder.injector.Inject(new JsonNodeDataService());
            var shippedDecks = (JsonDeckDataService)app.injectionBinder.injector.Inject(new JsonDeckDataService());
            var node = shippedNodes.GetNode(GameConfig.AUTOPLAY_PLANT_NODE_ID);
            ((ConfigurableNodeDataService)app.injectionBinder.GetInstance<NodeDataService>()).SetNode(node.Id, node);
            foreach (string deck in new[] { node.PlayerConfig.DeckId, node.OpponentConfig.DeckId })
                ((ConfigurableDeckDataService)app.injectionBinder.GetInstance<DeckDataService>()).SetDeck(deck, shippedDecks.GetDeck(deck));
            TapDebugEntry(app, "Performance/Play automated game");
            BaseGameRoot root = null;
            for (int frame = 0; frame < 600 && root == null; frame++)
            {
                EngineLoop.Step();
                root = UnityEngine.Object.FindObjectOfType<BaseGameRoot>();
            }
            return root == null ? null : (MVCSContext)root.context;
        }

        // The debug menu, as the player opens it: it asks the program for its entries
        // (RequestDebugEntriesSignal, answered by AddDebugEntriesSignal) and the player taps the
        // entry of the path.
        public static void TapDebugEntry(AppContext app, string path)
        {
            BravoNor.Utilities.ActionableEntryNode entry = null;
            Action<List<KeyValuePair<string, BravoNor.Utilities.DebugEntryNode>>> menu = entries =>
                entry = entry ?? entries.Find(candidate => candidate.Key == path).Value as BravoNor.Utilities.ActionableEntryNode;
            var added = app.injectionBinder.GetInstance<BravoNor.Utilities.AddDebugEntriesSignal>();
            added.AddListener(menu);
            app.injectionBinder.GetInstance<BravoNor.Utilities.RequestDebugEntriesSignal>().Dispatch();
            added.RemoveListener(menu);
            entry.HandleClicked();
        }

        // The game UI prefab (InitializeGameViewCommand) holds the game view and the board's views
        // that GameViewMediator maps to the entities once the game is set up (PlayerDataAssigner,
        // LaneDataAssigner): each side's player view with its sun counter, life and hand, whose
        // mediators map them by their Inspector ids, and, for the board scene that is not written,
        // its lanes by combat order (mapped by their creation records).
        public static void HoldBoard(GameObject prefab)
        {
            prefab.AddComponent<GameView>();
            foreach (bool local in new[] { true, false })
            {
                var player = Child(prefab, local ? "AllyPlayer" : "OpponentPlayer").AddComponent<PlayerViewComponent>();
                player.Local = local;
                player.SunViewId = local ? NonEntityViewId.AllySunCounter : NonEntityViewId.OpponentSunCounter;
                player.LifeViewId = local ? NonEntityViewId.AllyLife : NonEntityViewId.OpponentLife;
                player.HandViewId = local ? NonEntityViewId.AllyHand : NonEntityViewId.OpponentHand;
                var sun = Child(prefab, player.SunViewId.ToString()).AddComponent<SunCountViewComponent>();
                sun.ViewId = player.SunViewId;
                sun.ResourceDropIsLocal = local;
                player.LifeViewComponent = Child(prefab, player.LifeViewId.ToString()).AddComponent<LifeViewComponent>();
                player.LifeViewComponent.IsLocal = local;
                HandViewComponent hand = local ? (HandViewComponent)Child(prefab, "AllyHand").AddComponent<LocalHandViewComponent>()
                    : Child(prefab, "OpponentHand").AddComponent<OpponentHandViewComponent>();
                hand.ViewId = player.HandViewId;
                hand.gameObject.AddComponent<LocalDrawCardAnimationFactory>();
            }
            for (int lane = 0; lane < 5; lane++)
                Child(prefab, "Lane" + lane).AddComponent<LaneViewComponent>().CombatOrderIndex = lane;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        // The game screen starts the match once it is shown; the frames run until a hero loses.
        // Null when no hero lost within the frames.
        public static LoseEffect Play(MVCSContext game, int frames)
        {
            var facade = game.injectionBinder.GetInstance<GameFacade>();
            for (int frame = 0; frame < frames && !(facade.GetCurrentBlockingEffect() is LoseEffect); frame++)
                EngineLoop.Step();
            return facade.GetCurrentBlockingEffect() as LoseEffect;
        }

        // The board's game over animation reports the result once a hero lost (GameWonSignal or
        // GameLostSignal, as GameOverEffectAnimation sends it); where the board's replay does not
        // get there, its report is sent here: the replay runs through the history, but its
        // animations that wait on an animator's states (the sun dropper's, among others) wait on,
        // as the engine stand-in's animators play no controller. The frames run until the won or lost screen is over
        // the board.
        public static string ReportResult(MVCSContext game, LoseEffect end, int frames)
        {
            bool reported = false;
            game.injectionBinder.GetInstance<GameWonSignal>().AddOnce(result => reported = true);
            game.injectionBinder.GetInstance<GameLostSignal>().AddOnce(result => reported = true);
            for (int frame = 0; frame < 300 && !reported; frame++)
                EngineLoop.Step();
            if (!reported && end.PlayerId == game.injectionBinder.GetInstance<GameModel>().LocalPlayerId)
                game.injectionBinder.GetInstance<GameLostSignal>().Dispatch(MatchResult.Loss);
            else if (!reported)
                game.injectionBinder.GetInstance<GameWonSignal>().Dispatch(MatchResult.Win);
            var screens = game.injectionBinder.GetInstance<ScreenLoader>();
            for (int frame = 0; frame < frames && !IsGameOverScreen(screens.GetTopScreen()); frame++)
                EngineLoop.Step();
            return screens.GetTopScreen() == null ? null : screens.GetTopScreen().Name;
        }

        // The won or lost screen's animation reaching its AnimFinished state, which the animator
        // controller's state behaviour reports to the view's listener (the engine stand-in's
        // animators play no controller): the view then ends the screen.
        public static void FinishWonLostAnimation(BravoNor.GameOver.YouWonScreenView view)
        {
            view.Animator.Play("AnimFinished");
            view.StateMachineBehaviourListener.OnEnterState(view.Animator, view.Animator.GetCurrentAnimatorStateInfo(0), 0);
        }

        // The game over flow after the won or lost screen, to its end: the won or lost screen's
        // view reports the end of its animation, the player taps the quest rollup's continue
        // button, and the flow ends with the next battle after a win (PlayNextBattleSignal) or the
        // same battle again after a loss (PlayPveBattleAgainSignal). The screens shown in order,
        // then the signal that ended the flow (none if it did not end within the frames).
        public static List<string> FinishGameOverFlow(AppContext app, int frames)
        {
            // The next battle's command goes on through the play-again signal.
            string end = null;
            app.injectionBinder.GetInstance<PlayNextBattleSignal>().AddOnce(() => end = "PlayNextBattleSignal");
            app.injectionBinder.GetInstance<PlayPveBattleAgainSignal>().AddOnce(() => end = end ?? "PlayPveBattleAgainSignal");
            var shown = new List<string>();
            var screens = app.injectionBinder.GetInstance<ScreenLoader>();
            BravoNor.GameOver.YouWonScreenView result = null;
            var transitions = app.injectionBinder.GetInstance<ScreenTransitionQueue>();
            for (int frame = 0; frame < frames && ((result = UnityEngine.Object.FindObjectOfType<BravoNor.GameOver.YouWonScreenView>()) == null || transitions.IsTransitionActive()); frame++) EngineLoop.Step();
            if (result != null) FinishWonLostAnimation(result);
            for (int frame = 0; frame < frames && end == null; frame++)
            {
                EngineLoop.Step();
                string top = screens.GetTopScreen() == null ? null : screens.GetTopScreen().Name;
                if (top != null && (shown.Count == 0 || shown[shown.Count - 1] != top)) shown.Add(top);
                if (top == "QuestRollupScreen" && frame % 60 == 59) UnityEngine.Object.FindObjectOfType<BravoNor.Quests.QuestRollupScreenView>()?.HandleContinueButtonTapped();
            }
            shown.Add(end);
            return shown;
        }

        private static bool IsGameOverScreen(ScreenRequest screen)
        {
            return screen != null && (screen.Name == ScreenName.PVE_YOU_WON || screen.Name == ScreenName.PVE_YOU_LOST);
        }

        public static int Run(int frames)
        {
            EngineLoop.Paced = false;
            Program.PlayCheatsBuild();
            var app = StartApp();
            var game = ShowGame(app);
            if (game == null)
            {
                Console.WriteLine("The game screen put no game in the scene.");
                return 1;
            }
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
            Console.WriteLine("Then: " + string.Join(", ", FinishGameOverFlow(app, frames)));
            return 0;
        }

        private static string Describe(GameModel model, int player)
        {
            return (player == model.LocalPlayerId ? "local player" : "opponent") + " (player " + player + ")";
        }
    }
}
