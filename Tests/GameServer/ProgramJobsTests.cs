using System;
using System.Collections.Generic;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.Purchasing;
using BravoNor.Common;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Dtos;
using BravoNor.PVP;
using BravoNor.HeroLevel;
using BravoNor.Engine;
using strange.extensions.injector.api;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // The player's jobs that reach the game's server, each dispatched through the launched
    // program's own context against the server stand-in: the inventory sync, a store purchase the
    // player's gems do not cover, matchmaking with another client and a hero's level-up.
    [Collection("EngineLoop")]
    public class ProgramJobsTests : IDisposable
    {
        /// <summary>
        /// A new one for each test instance, and Dispose stops it.
        /// </summary>
        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            StandIn.Dispose();
        }

        /// <summary>
        /// Adds gemsEarned to the delta but sets each card count, so a card's value is the amount
        /// that batch sends. For example, card 101 sent as 2 and then as 1 ends up 3 higher than
        /// before.
        /// </summary>
        private static bool Sync(Program program, int gemsEarned, Dictionary<int, int> cards)
        {
            PlayerInventory delta = program.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
            delta.GemsEarned += gemsEarned;
            foreach (KeyValuePair<int, int> card in cards)
            {
                delta.Cards[card.Key] = card.Value;
            }
            // Stays null until the sync's callback runs, which is what the frame loop waits for.
            bool? result = null;
            program.Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(success => result = success) { LevelRequired = SyncLevelRequired.AlwaysTry });
            StandIn.RunFramesUntil(() => result.HasValue);
            // A failed sync returns false rather than throwing, so callers assert on the result.
            return result == true;
        }

        [Fact]
        public void TheInventorySyncSendsWhatChangedAndTakesWhatTheServerHolds()
        {
            using (var alice = new Program(StandIn, "alice"))
            {
                // An empty sync first, so the gems read next are the server's count and not the
                // boot's local one.
                Assert.True(Sync(alice, 0, new Dictionary<int, int>()));
                PlayerInventory before = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                int gems = before.GetTotalGems();

                Assert.True(Sync(alice, 50, new Dictionary<int, int> { { 101, 2 } }));
                Assert.True(Sync(alice, 25, new Dictionary<int, int> { { 101, 1 }, { 202, 1 } }));

                PlayerInventory held = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                // The two batches send 50 and 25, which makes 75 gems.
                Assert.Equal(gems + 75, held.GetTotalGems());
                // A card the player did not have before counts as 0.
                Assert.Equal(before.Cards.GetValueOrDefault(101) + 3, held.Cards[101]);
                // With both answers taken, the delta has nothing left to send.
                Assert.False(alice.Get<PlayerInventoryDeltaHolder>().NeedsSync());
            }
        }

        [Fact]
        public void ChangesMadeWhileASyncIsOutGoAsTheNextBatchBeforeTheServersAnswerIsTaken()
        {
            using (var alice = new Program(StandIn, "alice"))
            {
                Assert.True(Sync(alice, 0, new Dictionary<int, int>()));
                PlayerInventoryDeltaHolder deltas = alice.Get<PlayerInventoryDeltaHolder>();
                deltas.GetLocalPlayerInventory().Cards[101] = 1;
                bool? result = null;
                alice.Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(success => result = success) { LevelRequired = SyncLevelRequired.AlwaysTry });
                // This change is made while the first request is still out. Going by the test's
                // name, it is sent as the next batch before the answer is taken, so it must end up
                // held and leave nothing to sync.
                deltas.GetLocalPlayerInventory().Cards[202] = 1;
                StandIn.RunFramesUntil(() => result.HasValue);

                Assert.True(result);
                PlayerInventory held = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(1, held.Cards[202]);
                Assert.True(held.Cards.ContainsKey(101));
                Assert.False(deltas.NeedsSync());
            }
        }

        [Fact]
        public void ADeckRecipeCostingMoreGemsThanTheServerHoldsIsRefusedAndNothingIsTaken()
        {
            using (var alice = new Program(StandIn, "alice"))
            {
                // Gives the server 30 more gems than before; the price asked next is one gem over
                // whatever it then holds.
                Assert.True(Sync(alice, 30, new Dictionary<int, int>()));
                int gems = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().GetTotalGems();
                PurchaseRequest done = null;
                // Added before the dispatch, so the completion cannot be missed.
                alice.Get<PurchaseRequestCompletedSignal>().AddListener(request => done = request);

                alice.Get<TryPurchaseSignal>().Dispatch(new PurchaseRequest
                {
                    PlatformSkuId = PurchaseDeckRecipeCommand.DECK_RECIPE_SKU_ID, ExpectedCost = gems + 1, Cards = new Dictionary<int, int> { { 404, 1 } }
                });
                StandIn.RunFramesUntil(() => done != null);

                Assert.Equal(PurchaseRequestResult.FulfillInsufficientCurrency, done.Results.PurchaseRequestResult);
                // An empty sync to read the server's state after the refusal. The gems must be
                // unchanged and card 404 must not be granted.
                Assert.True(Sync(alice, 0, new Dictionary<int, int>()));
                PlayerInventory held = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(gems, held.GetTotalGems());
                Assert.False(held.Cards.ContainsKey(404));
            }
        }

        [Fact]
        public void TwoPlayersAskingForAMatchAreMatchedWithEachOtherAndJoinTheSameMatch()
        {
            // Bob is already waiting when alice asks, so the server pairs her with him.
            var bob = new MatchmakingTests.Recorder();
            IInjectionBinder bobClient = MatchmakingTests.CreateClient(StandIn, "bob", bob);
            bobClient.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => bob.Calls.Contains("Waiting"));
            using (var alice = new Program(StandIn, "alice"))
            {
                var matched = false;
                alice.Get<MatchmakingCompleteSignal>().AddListener(() => matched = true);
                // Alice's selection data is set on GameConfig before the request. Bob's side then
                // sees "hero-alice" as its opponent's hero.
                alice.Get<GameConfig>().PlayerSelectionData = new PlayerSelectionData { PlayerId = "alice", DeckId = "deck-alice", HeroId = "hero-alice" };

                alice.Get<SendMatchmakingRequestSignal>().Dispatch();
                StandIn.RunFramesUntil(() => matched && bob.Calls.Contains("Started"));

                Assert.True(matched);
                Assert.DoesNotContain("Error", bob.Calls);
                PvpModel model = alice.Get<PvpModel>();
                Assert.Equal("bob", model.OpponentPlayerId);
                Assert.Equal("deck-bob", model.OpponentSelectionData.DeckId);
                // Both sides are expected to hold the same matchmaking ticket, meaning they joined
                // the same match.
                Assert.Equal(bobClient.GetInstance<PvpModel>().MatchmakingTicket, model.MatchmakingTicket);
                Assert.Equal("hero-alice", bobClient.GetInstance<PvpModel>().OpponentSelectionData.HeroId);
            }
        }

        [Fact]
        public void AHerosNextLevelIsBoughtWithTheCurrencyTheServerHoldsAndRefusedWithoutEnough()
        {
            using (var alice = new Program(StandIn, "alice"))
            {
                PlayerInventory delta = alice.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                delta.Heroes["Rose"] = 1;
                delta.Currencies["gold"] = 100;
                // Syncs Rose at level 1 and 100 gold to the server before any level-up is asked.
                Assert.True(Sync(alice, 0, new Dictionary<int, int>()));
                var results = new List<bool>();
                // 150 is more than the 100 gold held, so that attempt is refused. 60 is within it,
                // so that one succeeds and leaves 100 - 60 = 40 gold.
                foreach (int cost in new[] { 150, 60 })
                {
                    alice.Get<LevelUpHeroSignal>().Dispatch(new LevelUpHeroRequest
                    {
                        HeroId = "Rose", FromLevel = 1, ToLevel = 2, ExpectedCosts = new Dictionary<Currency, int> { { Currency.gold, cost } },
                        OnCompletionTrueMeansSucceeded = results.Add
                    });
                    // Taken before waiting, because the completion callback grows results while
                    // frames run.
                    int expected = results.Count + 1;
                    StandIn.RunFramesUntil(() => results.Count == expected);
                }

                Assert.Equal(new[] { false, true }, results);
                PlayerInventory held = alice.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(2, held.Heroes["Rose"]);
                Assert.Equal(40, held.Currencies["gold"]);
            }
        }
    }
}
