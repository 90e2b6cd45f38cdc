using System;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using BravoNor.Social;
using BravoNor.Tests.Common;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // A friend challenge after the real boot, against the servers' stand-in: the challenge the
    // friend accepted comes as the social service sends it, and the holding screen's mediator asks
    // the server for a challenge match with that friend; in a build with cheats on, the debug
    // menu's manual challenge screen asks for one with the persona typed in.
    [Collection("EngineLoop")]
    public class FriendChallengeTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DefineReader());
            Exceptions.Dispose();
            StandIn.Dispose();
        }

        // The friend, a bare client of the same server, challenges the player, as a challenge taken
        // up does, and waits: the server matches the two once the player's challenge names the friend.
        private MatchmakingTests.Recorder FriendChallenging(string player)
        {
            var friend = new MatchmakingTests.Recorder();
            var client = MatchmakingTests.CreateClient(StandIn, "farid", friend);
            // The friend plays the match node's zombie hero and deck.
            client.GetInstance<PvpModel>().PlayerSelectionData = new PlayerSelectionData { PlayerId = "farid", PlayerName = "farid", Faction = FactionType.Zombies };
            client.GetInstance<IChallengeMatchmakingClient>().CreateChallengeAsync(player);
            StandIn.RunFramesUntil(() => friend.Calls.Contains("Waiting"));
            return friend;
        }

        [Fact]
        public void AnAcceptedChallengeAsksTheServerForAChallengeMatchWithThatFriend()
        {
            var farid = FriendChallenging("alice");
            using (var alice = new Program(StandIn, "alice"))
            {
                LandingTests.Land(alice);
                // The deck the player picked for the challenge in the challenge menu.
                alice.Get<SelectedDeckPersister>().SelectDeck(alice.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea").Id);

                alice.Get<StartChallengeGameSignal>().Dispatch(new IxlaRia.ChallengeState { Status = IxlaRia.ChallengeStatus.ChallengeAccepted, PersonaID = "farid" });
                StandIn.RunFramesUntil(() => farid.Calls.Contains("Started"));

                var pvp = alice.Get<PvpModel>();
                Assert.Equal(PvpMode.Challenge, pvp.Mode);
                Assert.Equal("farid", pvp.OpponentPlayerId);
                Assert.Contains("Started", farid.Calls);
                Assert.Empty(Exceptions.All);
            }
        }

        [Fact]
        public void TheManualChallengeScreenAsksTheServerForAChallengeMatchWithThePersonaTypedIn()
        {
            BravoNor.Launcher.Program.PlayCheatsBuild();
            var farid = FriendChallenging("alice");
            using (var alice = new Program(StandIn, "alice"))
            {
                LandingTests.Land(alice);
                // A plant deck of the player's, which the screen picks for the player's faction.
                alice.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea");

                BravoNor.Launcher.AutomatedGame.TapDebugEntry(alice.Context, "PVP/Manual Challenge");
                ManualChallengeView screen = null;
                StandIn.RunFramesUntil(() => (screen = ScreenOpened.View<ManualChallengeView>(alice.Get<ScreenLoader>(), alice.Get<ScreenTransitionQueue>(), ScreenName.CHALLENGE_HOLDING_TANK)) != null);
                screen.OpponentPersonaId.text = "farid";
                screen.InitiateChallenge();
                StandIn.RunFramesUntil(() => farid.Calls.Contains("Started"));

                Assert.Equal("alice", screen.MyPersonaIdLabel.text);
                Assert.Contains("Started", farid.Calls);
                Assert.Empty(Exceptions.All);
            }
        }
    }
}
