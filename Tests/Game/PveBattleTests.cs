using System;
using System.IO;
using BravoNor.Cheats;
using BravoNor.Common;
using BravoNor.Core;
using BravoNor.Core.Application;
using BravoNor.Core.Data;
using BravoNor.Core.Serialization;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Game;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Game
{
    // A PvE battle of the shipped automated node: both heroes are played by the computer, each
    // taking its turns through the local services and the rules engine, until a hero dies.
    public class PveBattleTests : IDisposable
    {
        private const string NodeId = "AutoPlay_Node_Plants";

        private readonly string TempFolder = Path.Combine(Path.GetTempPath(), "pve-battle-" + Guid.NewGuid());

        public PveBattleTests()
        {
            Directory.CreateDirectory(TempFolder);
            EngineLoop.Reset();
            EngineLoop.SetFolders(FindDataFolder(), TempFolder, TempFolder);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Directory.Delete(TempFolder, true);
        }

        private static string FindDataFolder()
        {
            var folder = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "001_BravoNor", "Resources")))
            {
                folder = folder.Parent;
            }
            return Path.Combine(folder.FullName, "001_BravoNor");
        }

        // Binds the battle as the PvE game context does: the card data the app loads, the rules
        // engine, the local services, the computer player's runner, and the commands that answer
        // a new game state with the behaviour of the player the game waits on.
        private class BattleContext : BaseContext
        {
            public BattleContext(MonoBehaviour view) : base(view, true)
            {
            }

            protected override Signal GetStartSignal()
            {
                return injectionBinder.GetInstance<GameContextStartedSignal>();
            }

            protected override void mapBindings()
            {
                injectionBinder.Bind<BravoNor.Application.ContextAddedSignal>().ToSingleton();
                injectionBinder.Bind<BravoNor.Application.ContextRemovedSignal>().ToSingleton();
                injectionBinder.Bind<GameContextStartedSignal>().ToSingleton();
                injectionBinder.Bind<ChannelLogger>().To<ChannelLoggerServer>().ToSingleton();
                injectionBinder.Bind<AsyncScheduler>().ToValue(new GameObject("Scheduler").AddComponent<AsyncSchedulerComponent>());
                injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton();
                injectionBinder.Bind<ResourceLoader>().To<UnityResourceLoader>().ToSingleton();
                injectionBinder.Bind<StringLoader>().To<ResourceStringLoader>().ToSingleton();
                injectionBinder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
                injectionBinder.Bind<NodeDataService>().To<JsonNodeDataService>().ToSingleton();
                injectionBinder.Bind<DeckDataService>().To<JsonDeckDataService>().ToSingleton();
                injectionBinder.Bind<HeroDataService>().To<JsonHeroDataService>().ToSingleton();
                injectionBinder.Bind<JsonHeroConfigDataService>().ToSingleton();
                injectionBinder.Bind<JsonHeroListDataService>().ToSingleton();

                var cards = new CardDataMapper();
                var database = CardDatabase.GetInstance();
                new CardDataLoaderAndMapper(new JsonWrapper(), cards, database)
                    .LoadAndMapAllCards(injectionBinder.GetInstance<StringLoader>().Load("DataAssets/Cards/cards"));

                GameBinder.AddConfiguredBindings(injectionBinder.injector,
                    new ExternalBindings { CardDataProvider = cards, CardDatabase = database },
                    new SystemBindingConfig { RngSeed = 7 });
                PvEGameServiceBinder.AddBindings(injectionBinder);

                injectionBinder.Bind<GameModel>().ToSingleton();
                injectionBinder.Bind<GameFacadeDecider>().To<UnityGameFacadeDecider>().ToSingleton();
                injectionBinder.Bind<MulliganChecker>().ToSingleton();
                injectionBinder.Bind<PlayerBehaviorRunner>().To<UnityThreadedAiPlayerBehaviorRunner>().ToSingleton();
                injectionBinder.Bind<AiActionExecutionMethodDecider>().ToSingleton();

                commandBinder.Bind<StartGameSignal>().To<StartGameCommand>();
                commandBinder.Bind<GameStateUpdatedSignal>().To<SchedulePlayerBehaviorUpdateCommand>();
                commandBinder.Bind<UpdatePlayerBehaviorSignal>().To<UpdatePlayerBehaviorCommand>();
            }
        }

        [Fact]
        public void TheComputerPlaysBothHeroesUntilOneHeroDies()
        {
            var root = new GameObject("PVEGame").AddComponent<ContextView>();
            var context = new BattleContext(root);
            root.context = context;
            context.Start();
            var binder = context.injectionBinder;

            // As the game's initialization does: the node's decks and heroes, the local player
            // first, then a computer behaviour bound under each hero's faction.
            var node = binder.GetInstance<NodeDataService>().GetNode(NodeId);
            var model = binder.GetInstance<GameModel>();
            var local = new PlayerSelectionData { PlayerId = "local" };
            var opponent = new PlayerSelectionData { PlayerId = "opponent" };
            GameInitializationData game = null;
            var initializer = binder.GetInstance<GameInitializerService>();
            initializer.OnSuccess += data => game = data;
            initializer.InitializeGame(local, opponent, NodeId);
            Assert.NotNull(game);
            foreach (var player in game.PlayerIds)
            {
                bool isLocal = player.PlayerId == local.PlayerId;
                var parameters = isLocal ? node.PlayerConfig.Parameters : node.OpponentConfig.Parameters;
                if (isLocal)
                {
                    model.LocalPlayerId = player.EntityId;
                }
                else
                {
                    model.OpponentPlayerId = player.EntityId;
                }
                new PlayerBehaviorBinder(binder).SetPlayerBehavior(parameters.Faction, PvpAIStrategy.Normal, player.EntityId);
            }

            binder.GetInstance<StartGameSignal>().Dispatch();
            var facade = binder.GetInstance<GameFacade>();
            for (int frame = 0; frame < 100000 && !(facade.GetCurrentBlockingEffect() is LoseEffect); frame++)
            {
                EngineLoop.Step();
            }

            var end = Assert.IsType<LoseEffect>(facade.GetCurrentBlockingEffect());
            var entities = binder.GetInstance<EntityModel>();
            int loser = end.PlayerId;
            int winner = loser == model.LocalPlayerId ? model.OpponentPlayerId : model.LocalPlayerId;
            Assert.True(entities.GetComponentByEntityId<Health>(loser).CalculateHealth() <= 0);
            Assert.True(entities.GetComponentByEntityId<Health>(winner).CalculateHealth() > 0);
            Assert.Contains(loser, new[] { model.LocalPlayerId, model.OpponentPlayerId });
        }
    }
}
