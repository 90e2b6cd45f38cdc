using System;
using System.Collections.Generic;
using System.Linq;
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
    // Two players matched by the game's server (the stand-in on loopback) through the client's own
    // matchmaking and network classes, bound as the client's network binder binds them: a play one
    // of them makes in the match reaches the other.
    [Collection("EngineLoop")]
    public class MatchmakingTests : IDisposable
    {
        // Player data sync is not part of matchmaking; nothing here asks for it.
        private class NoSync : ISyncCoordinator
        {
            /// <summary>
            /// An empty list, so the client has no data type to sync.
            /// </summary>
            public SyncDataType[] AllSyncDataTypes { get { return new SyncDataType[0]; } }
            /// <summary>
            /// Throws, so a test that reaches a sync fails at that call instead of going on
            /// unnoticed.
            /// </summary>
            public void RequestSyncLevel(SyncDataType dataType, SyncLevelRequired syncLevel, Action<ServerSyncResults> syncCompletionCallback = null) { throw new NotSupportedException(); }
            public void SyncData() { throw new NotSupportedException(); }
            public void AddSyncCompleteAction(Action<ServerSyncResults> callback) { }
            public void RemoveSyncCompleteAction(Action<ServerSyncResults> callback) { }
        }

        /// <summary>
        /// Turns each matchmaking callback into a word in Calls. Every error callback adds the same
        /// "Error", so one Contains or DoesNotContain check covers all of them.
        /// </summary>
        internal class Recorder : MatchmakingStateUpdateHandler
        {
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// Set by CreateClient. HandleWaitingForMatch writes through it, so a Recorder has to
            /// go through CreateClient before its client is told to wait.
            /// </summary>
            public PvpModel Model;
            // As the game's handler does: a player told to wait is matchmaking (and polls).
            public void HandleWaitingForMatch(string timeToWait) { Calls.Add("Waiting"); Model.IsCurrentlyMatchmaking = true; }
            public void HandleMatchMade() { Calls.Add("MatchMade"); }
            public void HandleMakeMatchNetworkingError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            public void HandleMatchPollingError(ServerErrorResponseDto reponse) { Calls.Add("Error"); }
            public void HandleCreateChallengeError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            /// <summary>
            /// "Started" is the mark the tests wait on to know a side has joined its match.
            /// </summary>
            public void HandleImHereStart() { Calls.Add("Started"); }
            public void HandleImHereError(ServerErrorResponseDto response) { Calls.Add("Error"); }
            public void HandleError(GameError error) { Calls.Add("Error"); }
            public void HandleMakeMatchError() { Calls.Add("Error"); }
        }

        // The match's local services, standing for the game's rules: they take each play handed
        // to them.
        internal class Taken : BaseService, StartGameService, PlayCardService, EndTurnService, SelectTargetService,
            EndSuperblockService, PlaySuperblockCardService, MulliganService, EndMulliganService, ConcedeService,
            ForceEndTurnService, HorribleFailureService
        {
            /// <summary>
            /// Each play in the order it was handed over, whichever of the bound services took it.
            /// </summary>
            public readonly List<Play> Plays = new List<Play>();
            /// <summary>
            /// Keeps the play, then reports success through the base class's success delegate, so
            /// the caller's OnSuccess runs as it would after the rules took it.
            /// </summary>
            public override void Process(Play play) { Plays.Add(play); DispatchSuccessDelegate(); }
        }

        /// <summary>
        /// Binds one Taken under the local-service name for all eleven listed services, so every
        /// play of the match lands in one list. The Unbind comes before each Bind so that any
        /// binding BindServices made under that name gives way to this one.
        /// </summary>
        internal static Taken TakePlays(IInjectionBinder binder)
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
            // Bound to null, so nothing can stand in for random targeting.
            binder.Bind<SelectRandomTargetService>().ToValue(null).ToName(PvpContextKey.LocalService);
            return taken;
        }

        /// <summary>
        /// Records updates and errors only. The prediction callbacks add nothing, so the play test
        /// can expect Calls to hold exactly one "Updated".
        /// </summary>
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

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own server, which
        /// Dispose stops.
        /// </summary>
        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            StandIn.Dispose();
        }

        /// <summary>
        /// The selection data is derived from the player id: for example "bob" gets "deck-bob" and
        /// "hero-bob". The program job tests check those ids on the other side of a match.
        /// </summary>
        internal static IInjectionBinder CreateClient(StandIn standIn, string playerId, Recorder recorder)
        {
            IInjectionBinder binder = standIn.CreateClient(playerId, new NoSync());
            binder.Bind<MatchmakingStateUpdateHandler>().ToValue(recorder);
            binder.Bind<GameStateUpdateHandler>().ToValue(new GameUpdates());
            // Set before any matchmaking call, because the "Waiting" callback uses it.
            recorder.Model = binder.GetInstance<PvpModel>();
            binder.GetInstance<PvpModel>().PlayerSelectionData = new PlayerSelectionData
            {
                PlayerId = playerId, DeckId = "deck-" + playerId, HeroId = "hero-" + playerId
            };
            return binder;
        }

        /// <summary>
        /// Asks in order. b only asks once a has been told to wait, so the server already holds a's
        /// request when b's arrives and pairs the two. Returns once both have "Started".
        /// </summary>
        private void Match(IInjectionBinder a, Recorder first, IInjectionBinder b, Recorder second)
        {
            a.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => first.Calls.Contains("Waiting"));
            b.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => first.Calls.Contains("Started") && second.Calls.Contains("Started"));
        }

        [Fact]
        public void APlayMadeInTheMatchIsCarriedOutOnTheOpponentsSide()
        {
            var first = new Recorder();
            var second = new Recorder();
            IInjectionBinder a = CreateClient(StandIn, "alice", first);
            IInjectionBinder b = CreateClient(StandIn, "bob", second);
            Match(a, first, b, second);

            // The match's client and services as the PvP game context binds them.
            PvpClientBinder.BindDependencies(a.injector);
            PvpClientBinder.BindDependencies(b.injector);
            PvpClientBinder.BindServices(a.injector);
            Taken aliceRules = TakePlays(a);
            // Bob gets a ServiceFactory singleton and then has his rules replaced by a Taken, so a
            // play arriving from the server shows up in bobRules.
            b.Bind<ServiceFactory>().ToSingleton();
            Taken bobRules = TakePlays(b);
            // Starts bob's polling, which is how the play alice sent through the server reaches
            // bob.
            b.GetInstance<PvpMessagePoller>().PollForMessages();
            // Holds alice's service outcome: true from OnSuccess, false from OnFailure.
            var sent = new List<bool>();
            var play = a.GetInstance<PlaySuperblockCardService>();
            play.OnSuccess = () => sent.Add(true);
            play.OnFailure = reason => sent.Add(false);
            // Card 42 with the single target 7. These are the values checked on bob's side.
            play.Process(new Play(42, 1, new[] { 7 }) { Type = PlayType.PlaySuperBlock });
            // Waits for both ends: bob's rules hold the play, and alice has had her answer.
            StandIn.RunFramesUntil(() => bobRules.Plays.Count == 1 && sent.Count == 1);

            Assert.Equal(new[] { true }, sent);
            // Alice's own rules are expected to take the play once as well.
            Assert.Single(aliceRules.Plays);
            Play taken = bobRules.Plays[0];
            Assert.Equal(PlayType.PlaySuperBlock, taken.Type);
            Assert.Equal(42, taken.CardId);
            Assert.Equal(new[] { 7 }, taken.Targets);
            Assert.Equal(new[] { "Updated" }, ((GameUpdates)b.GetInstance<GameStateUpdateHandler>()).Calls);
            Assert.False(b.GetInstance<PvpMessagePoller>().IsFailing());
        }

        // A friend challenge: the challenger waits until the friend takes the challenge up,
        // challenging them back, and the two are matched with each other, not with a stranger.
        [Fact]
        public void AChallengeTakenUpMatchesTheTwoFriends()
        {
            var first = new Recorder();
            var second = new Recorder();
            var stranger = new Recorder();
            IInjectionBinder a = CreateClient(StandIn, "alice", first);
            IInjectionBinder b = CreateClient(StandIn, "bob", second);
            IInjectionBinder c = CreateClient(StandIn, "carol", stranger);
            // Alice's challenge names bob, and she is left waiting because bob has not answered.
            a.GetInstance<IChallengeMatchmakingClient>().CreateChallengeAsync("bob");
            StandIn.RunFramesUntil(() => first.Calls.Contains("Waiting"));
            // Carol asks for an ordinary match while alice is still waiting. That gives the server
            // a stranger it could wrongly pair alice with.
            c.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => stranger.Calls.Contains("Waiting"));
            // Bob challenging alice back is what takes the challenge up.
            b.GetInstance<IChallengeMatchmakingClient>().CreateChallengeAsync("alice");
            StandIn.RunFramesUntil(() => first.Calls.Contains("Started") && second.Calls.Contains("Started"));

            Assert.Equal("bob", a.GetInstance<PvpModel>().OpponentPlayerId);
            Assert.Equal("alice", b.GetInstance<PvpModel>().OpponentPlayerId);
            Assert.DoesNotContain("Error", first.Calls.Concat(second.Calls));
            // Carol is still waiting at the end, so the server did not pair her with either
            // friend.
            Assert.DoesNotContain("Started", stranger.Calls);
        }
    }
}
