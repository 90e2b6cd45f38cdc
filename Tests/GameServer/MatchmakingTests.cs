using System;
using System.Collections.Generic;
using System.Threading;
using BravoNor.Common;
using BravoNor.Core.Serialization;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Application;
using BravoNor.Common.AssetBundles;
using BravoNor.Engine.Data;
using IxlaRia;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Config;
using BravoNor.Multiplayer.Identity;
using BravoNor.Multiplayer.Networking;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using strange.extensions.context.api;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // Two players ask the game's server (the stand-in on loopback) for a match through the
    // client's own matchmaking and network classes, bound as the client's network binder binds
    // them; they are matched with each other, learn who
    // they face, and are taken into the same match.
    [Collection("EngineLoop")]
    public class MatchmakingTests : IDisposable
    {
        private class Persona : AuthedIdentityProvider, AuthTokenProvider
        {
            private readonly string Id;
            public Persona(string id) { Id = id; }
            public string GetIdentity() { return Id; }
            public bool HasIdentity() { return true; }
            public string GetCurrentAuthToken() { return "token-" + Id; }
        }

        // Player data sync is not part of matchmaking; nothing here asks for it.
        private class NoSync : ISyncCoordinator
        {
            public SyncDataType[] AllSyncDataTypes { get { return new SyncDataType[0]; } }
            public void RequestSyncLevel(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> syncCompletionCallback = null) { throw new NotSupportedException(); }
            public void SyncData() { throw new NotSupportedException(); }
            public void AddSyncCompleteAction(Action<ServerSyncResults> callback) { }
            public void RemoveSyncCompleteAction(Action<ServerSyncResults> callback) { }
        }

        private class Recorder : MatchmakingStateUpdateHandler
        {
            public readonly List<string> Calls = new List<string>();
            public void HandleWaitingForMatch(string timeToWait) { Calls.Add("Waiting"); }
            public void HandleMatchMade() { Calls.Add("MatchMade"); }
            public void HandleMakeMatchNetworkingError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            public void HandleMatchPollingError(ServerErrorResponseDto reponse) { Calls.Add("Error"); }
            public void HandleCreateChallengeError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            public void HandleImHereStart() { Calls.Add("Started"); }
            public void HandleImHereError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            public void HandleError(GameError error) { Calls.Add("Error"); }
            public void HandleMakeMatchError() { Calls.Add("Error"); }
        }

        private readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start();
        private readonly IActionRouter Router;
        private readonly RoutineRunner Runner;

        public MatchmakingTests()
        {
            // The client runs inside the engine's frame loop, whose context delivers the answers.
            SynchronizationContext.SetSynchronizationContext(null);
            EngineLoop.Reset();
            EngineLoop.Step();
            Runner = new RoutineRunner { ContextView = new GameObject("context") };
            Runner.PostConstruct();
            var router = new MainThreadActionRouter { RoutineRunner = Runner };
            router.Initialize();
            Router = router;
        }

        public void Dispose()
        {
            Server.Dispose();
            EngineLoop.Reset();
        }

        private IInjectionBinder CreateClient(string playerId, Recorder recorder)
        {
            var binder = new InjectionBinder();
            binder.Bind<IInjectionBinder>().ToValue(binder);
            binder.Bind<IInjector>().ToValue(binder.injector);
            binder.Bind<IActionRouter>().ToValue(Router);
            binder.Bind<IRoutineRunner>().ToValue(Runner);
            binder.Bind<GameObject>().ToValue(Runner.ContextView).ToName(ContextKeys.CONTEXT_VIEW);
            binder.Bind<ChannelLogger>().ToValue(new NullLogger());
            binder.Bind<WebRequestFactory>().ToSingleton();
            binder.Bind<DateTimeFactory>().To<SystemDateTimeFactory>().ToSingleton();
            binder.Bind<WebRequestProcessor>().To<JsonWebRequestProcessor>().ToSingleton();
            binder.Bind<WebRequestProcessor>().To<AuthCheckedWebRequestProcessor>().ToName(WebRequestProcessorNamedType.AuthChecked).ToSingleton();
            binder.Bind<HttpResponseSender>().To<ImmediateHttpResponseSender>().ToSingleton();
            binder.Bind<HttpFactory>().To<UnityHttpFactory>().ToSingleton();
            binder.Bind<PinnedSpkiVerifier>().ToSingleton();
            binder.Bind<SpkiHashCacheHolder>().ToSingleton();
            binder.Bind<HttpResponseDelegateFactory>().ToSingleton();
            binder.Bind<CancelableDelayHandler>().To<UnityCancelableDelayHandler>().ToSingleton();
            binder.Bind<JsonClassDeserializationWrapper>().ToSingleton();
            var persona = new Persona(playerId);
            binder.Bind<AuthedIdentityProvider>().ToValue(persona);
            binder.Bind<AuthTokenProvider>().ToValue(persona);
            binder.Bind<ValidAuthTokenChecker>().To<AlwaysReadyChecker>();
            binder.Bind<PlatformProvider>().To<UnityRuntimePlatformProvider>();
            binder.Bind<BuildInfoProvider>().To<UnityBuildInfoProvider>();
            binder.Bind<AssetBundleInfoProvider>().To<UnityAssetBundleInfoProvider>();
            binder.Bind<ISerializationPlatform>().ToValue(new ModelSerializationPlatform(new global::BitSmasher()));
            binder.Bind<MultiplayerUrlFactory>().ToSingleton();
            binder.Bind<PvpModel>().ToSingleton();
            binder.Bind<JsonWrapper>().ToSingleton();
            binder.Bind<MatchmakingStateUpdateHandler>().ToValue(recorder);
            binder.Bind<ISyncCoordinator>().ToValue(new NoSync());
            PvpClientBinder.BindDependencies(binder.injector);
            binder.GetInstance<MultiplayerUrlFactory>().SetUrl(Server.BaseUrl);
            binder.GetInstance<PvpModel>().PlayerSelectionData = new PlayerSelectionData
            {
                PlayerId = playerId, DeckId = "deck-" + playerId, HeroId = "hero-" + playerId
            };
            return binder;
        }

        private void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(15))
            {
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void TwoPlayersAskingForAMatchAreMatchedWithEachOtherAndJoinTheSameMatch()
        {
            var first = new Recorder();
            var second = new Recorder();
            IInjectionBinder a = CreateClient("alice", first);
            IInjectionBinder b = CreateClient("bob", second);

            a.GetInstance<IMatchmakingClient>().FindMatchAsync();
            RunFramesUntil(() => first.Calls.Contains("Waiting"));
            b.GetInstance<IMatchmakingClient>().FindMatchAsync();
            RunFramesUntil(() => first.Calls.Contains("Started") && second.Calls.Contains("Started"));

            Assert.DoesNotContain("Error", first.Calls);
            Assert.DoesNotContain("Error", second.Calls);
            Assert.Equal(new[] { "MatchMade", "Started" }, second.Calls);
            Assert.Equal("Started", first.Calls[first.Calls.Count - 1]);
            PvpModel alice = a.GetInstance<PvpModel>();
            PvpModel bob = b.GetInstance<PvpModel>();
            Assert.False(string.IsNullOrEmpty(alice.MatchmakingTicket));
            Assert.Equal(alice.MatchmakingTicket, bob.MatchmakingTicket);
            Assert.Equal("bob", alice.OpponentPlayerId);
            Assert.Equal("alice", bob.OpponentPlayerId);
            Assert.Equal("deck-bob", alice.OpponentSelectionData.DeckId);
            Assert.Equal("hero-alice", bob.OpponentSelectionData.HeroId);
            Assert.False(alice.IsCurrentlyMatchmaking);
        }
    }
}
