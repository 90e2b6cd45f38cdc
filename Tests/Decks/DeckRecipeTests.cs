using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.DeckEditor.Selector;
using BravoNor.DeckRecipes;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Purchasing;
using BravoNor.PVP;
using BravoNor.Tests.Common;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Deck recipes, through the program's context: the recipe screen opens for a shipped
    // recipe; its deck played before it is all owned passes the recipe warning; buying the recipe
    // out buys the copies the player lacks with gems, priced from their crafting cost, and the
    // server adds them; the recipe's deck is then built from the owned cards for the game it is
    // picked for.
    [Collection("EngineLoop")]
    public class DeckRecipeTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void BuyingARecipeOutPaysGemsForTheMissingCopiesOnly()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory().GemsEarned += 200;
                client.SyncInventory();
                client.ShowLandingScreen();
                CopernicusUIBehaviorEvent shown = null;
                client.Get<ReportUIBehaviorTelemetrySignal>().AddListener(e => shown = e);
                client.Get<ShowDeckRecipeInfoScreenSignal>().Dispatch(new DeckRecipeInfoScreenContext { DeckRecipeId = "PlantRecipe" });
                Func<DeckRecipeInfoScreenView> screen = () => ScreenOpened.View<DeckRecipeInfoScreenView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "RecipeInfoScreen");
                client.RunUntil(() => screen() != null);
                Assert.NotNull(screen());
                Assert.Empty(Exceptions.All);
                Assert.Equal("Plants", shown.Subtype);
                // As the recipe screen works it out: of the shipped plant recipe the player lacks
                // one BrambleWall (100 sparks) and two PodVolley (250): 600 sparks, at the shipped
                // 5 sparks a gem 120 gems.
                DeckRecipeDefinition recipe = client.Get<DeckRecipeProvider>().TryFindDeckRecipe("PlantRecipe");
                DeckRecipeOwnershipData ownership = DeckRecipeOwnershipCalculator.CalculateRecipeOwnership(client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Cards, recipe);
                Assert.Equal(new Dictionary<int, int> { { 3, 1 }, { 6, 2 } }, ownership.UnownedCards);

                // Played before all of it is owned: the recipe screen's Play Now picks the recipe's
                // deck, and the game's start (a map node, PvP's Play) shows the recipe warning
                // first, whose OK goes on to the game.
                screen().SignalPlayNowTapped();
                bool wentOn = false;
                client.Get<ShowDeckRecipeWarningScreenSignal>().Dispatch(new ShowDeckRecipeWarningScreenConfig { OnComplete = () => wentOn = true });
                Func<DeckRecipeWarningScreenView> warning = () => ScreenOpened.View<DeckRecipeWarningScreenView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "RecipeWarningScreen");
                client.RunUntil(() => warning() != null);
                Assert.NotNull(warning());
                warning().SignalOkButtonTapped();
                Assert.True(wentOn);
                PurchaseRequest completed = null;
                client.Get<PurchaseRequestCompletedSignal>().AddListener(done => completed = done);

                client.Get<PurchaseDeckRecipeSignal>().Dispatch("PlantRecipe", new DeckRecipeOwnershipData());
                client.Get<PurchaseDeckRecipeSignal>().Dispatch("PlantRecipe", ownership);
                client.RunUntil(() => completed != null);
                client.SyncInventory();

                Assert.Equal(PurchaseRequestResult.Success, completed.Results.PurchaseRequestResult);
                PlayerInventory held = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(80, held.GetTotalGems());
                Assert.True(DeckRecipeOwnershipCalculator.IsRecipeUnlocked(held.Cards, held.Heroes, recipe));

                // The unlocked recipe's deck is the plant deck chosen for a game (the player has no
                // other), and it is built from the owned cards when the game is started.
                PlayerDeck deck = client.Get<SelectedDeckProvider>().GetMostRecentValidDeck(FactionType.Plants);
                Assert.Equal("Recipe Deck", deck.Name);
                Assert.Empty(deck.Cards);
                client.Get<DeckSelectedSignal>().Dispatch(deck.Id);
                client.Get<ShowMatchMakingSignal>().Dispatch();
                Assert.Equal(new[] { 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 6, 6 }, deck.Cards.OrderBy(c => c));
            }
        }
    }
}
