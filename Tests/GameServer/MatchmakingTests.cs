using System;
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Utilities;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using strange.extensions.injector.api;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // Two players ask the game's server (the stand-in on loopback) for a match through the
    // client's own matchmaking and network classes, bound as the client's network binder binds
    // them; they are matched with each other, learn who they face, and are taken into the same
    // match, where a play one of them makes reaches the other.
    [Collection("EngineLoop")]
    public class MatchmakingTests : IDisposable
    {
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

        // The match's local services, standing for the game's rules: they take each play handed
        // to them.
        private class Taken : BaseService, StartGameService, PlayCardService, EndTurnService, SelectTargetService,
            EndSuperblockService, PlaySuperblockCardService, MulliganService, EndMulliganService, ConcedeService,
            ForceEndTurnService, HorribleFailureService
        {
            public readonly List<Play> Plays = new List<Play>();
            public override void Process(Play play) { Plays.Add(play); DispatchSuccessDelegate(); }
        }

        private static Taken TakePlays(IInjectionBinder binder)
        {
            var taken = new Taken();
            foreach (Type service in new[] { typeof(StartGameService), typeof(PlayCardService), typeof(EndTurnService),
                typeof(SelectTargetService), typeof(EndSuperblockService), typeof(PlaySuperblockCardService),
                typeof(MulliganService), typeof(EndMulliganService), typeof(ConcedeService),
                typeof(ForceEndTurnService), typeof(HorribleFailureService) })
            {
                binder.Unbind(service, PvpContextKey.LocalService);
                binder.Bind(service).ToValue(taken).ToName(PvpContextKey.LocalService);
            }
            // No play here picks a random target.
            binder.Unbind(typeof(SelectRandomTargetService), PvpContextKey.LocalService);
            binder.Bind<SelectRandomTargetService>().ToValue(null).ToName(PvpContextKey.LocalService);
            return taken;
        }

        private class GameUpdates : GameStateUpdateHandler
        {
            public readonly List<string> Calls = new List<string>();
            public void HandleGameInitialized() { Calls.Add("Initialized"); }
            public void HandleGameStateUpdated() { Calls.Add("Updated"); }
            public void HandleGameInitializationError(GameError error, ServerErrorResponseDto serverErrorDto) { Calls.Add("Error"); }
            public void HandleSendPlayError(GameError error, ServerErrorResponseDto serverErrorDto) { Calls.Add("Error"); }
            public void HandleMessagePollError(GameError error, ServerErrorResponseDto serverErrorDto) { Calls.Add("Error"); }
            public void HandleFailure(ServiceFailure reason) { Calls.Add("Error"); }
            public void HandleDuplicatePlayReceived() { Calls.Add("Error"); }
            public void HandleOpponentGameStateInvalid() { Calls.Add("Error"); }
            public void HandlePredictionSuccess(Play play) { }
            public void HandlePredictedPlayComplete(Play play) { }
        }

        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            StandIn.Dispose();
        }

        private IInjectionBinder CreateClient(string playerId, Recorder recorder)
        {
            IInjectionBinder binder = StandIn.CreateClient(playerId, new NoSync());
            binder.Bind<MatchmakingStateUpdateHandler>().ToValue(recorder);
            binder.Bind<GameStateUpdateHandler>().ToValue(new GameUpdates());
            binder.GetInstance<PvpModel>().PlayerSelectionData = new PlayerSelectionData
            {
                PlayerId = playerId, DeckId = "deck-" + playerId, HeroId = "hero-" + playerId
            };
            return binder;
        }

        private void Match(IInjectionBinder a, Recorder first, IInjectionBinder b, Recorder second)
        {
            a.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => first.Calls.Contains("Waiting"));
            b.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => first.Calls.Contains("Started") && second.Calls.Contains("Started"));
        }

        [Fact]
        public void TwoPlayersAskingForAMatchAreMatchedWithEachOtherAndJoinTheSameMatch()
        {
            var first = new Recorder();
            var second = new Recorder();
            IInjectionBinder a = CreateClient("alice", first);
            IInjectionBinder b = CreateClient("bob", second);

            Match(a, first, b, second);
            StandIn.Finish();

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
