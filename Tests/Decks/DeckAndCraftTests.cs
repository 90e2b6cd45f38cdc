using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.CardInspection;
using BravoNor.Common;
using BravoNor.Crafting;
using BravoNor.DeckEditor;
using BravoNor.DeckEditor.Selector;
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Tests.Common;
using BravoNor.UI.FancyDeckSelector;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Editing decks and inspecting and crafting a card, through the program's context: the
    // deck editor's saver writes to the player's files and the next start reads them back, without
    // the deck the selector deleted, and opens the editor on it; copies bought on the card's
    // inspection overlay are committed through CraftCardSignal's command, which prices them from
    // the shipped card list.
    [Collection("EngineLoop")]
    public class DeckAndCraftTests : IDisposable
    {
        // From DataAssets/Cards/cards: PodVolley is bought for 250 sparks and sold for 50; no
        // starter copies of it are given.
        private const int PodVolley = 6;

        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();

        public void Dispose()
        {
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        [Fact]
        public void ADeckSavedInTheEditorIsReadBackAtTheNextStartAndADeletedOneIsGone()
        {
            string id, deleted;
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                id = client.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea").Id;
                deleted = client.Get<PlayerDeckProvider>().CreateNewCustomDeck("Penelopea").Id;
                DefaultDeckEditorDeckSaver saver = client.Get<DefaultDeckEditorDeckSaver>();
                saver.SetDeckId(id);
                saver.SaveOverDeck("Thorns", new[] { 3, 3, 4, 5 });
                client.Get<DeckSelectorDeleteDeckSignal>().Dispatch(deleted);
                client.Get<DeckSelectedSignal>().Dispatch(id);
                Assert.Equal(id, client.Get<PreGamePlayerSelectionModel>().DeckId);
            }

            using (AppClient next = AppClient.Start(Folder, Server))
            {
                PlayerDeck read = next.Get<PlayerDeckProvider>().FindDeckById(id);
                Assert.Equal("Thorns", read.Name);
                Assert.Equal("Penelopea", read.HeroId);
                Assert.Equal(new[] { 3, 3, 4, 5 }, read.Cards);
                Assert.Same(read, next.Get<RecentDeckHelper>().GetRecentDeck(FactionType.Plants));
                Assert.Null(next.Get<PlayerDeckProvider>().FindDeckById(deleted));
                // The deck editor opens on the player's most recent deck of the faction.
                next.ShowLandingScreen();
                next.Get<ShowDeckEditorForActiveDeckSignal>().Dispatch();
                DeckEditorInstantiatingView opened = null;
                next.RunUntil(() => (opened = ScreenOpened.View<DeckEditorInstantiatingView>(next.Get<ScreenLoader>(), next.Get<ScreenTransitionQueue>(), "DeckEditor")) != null);
                Assert.NotNull(opened);
                var editor = (DeckEditorConfig)opened.CardScreenConfig;
                Assert.Equal(id, editor.DeckId);
                Assert.Equal("Penelopea", editor.HeroId);
            }
        }

        // The deck selector opened on the zombies counts the player's zombie decks against the
        // custom deck limit, not the plant ones.
        [Fact]
        public void TheDeckSelectorsCounterCountsTheDecksOfTheFactionItOpensOn()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                // A new player has no custom decks of either faction.
                client.Get<PlayerDeckProvider>().CreateNewCustomDeck("CptBrainz");
                client.ShowLandingScreen();

                client.Get<ShowDeckSelectorScreenSignal>().Dispatch(new FancyDeckSelectorScreenContext { StartingFaction = FactionType.Zombies });
                FancyDeckSelectorScreenView view = null;
                client.RunUntil(() => (view = ScreenOpened.View<FancyDeckSelectorScreenView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "DeckSelectorScreen")) != null);

                Assert.Equal("1 / 90", view.DeckCounterLabel.text);
            }
        }

        // A deck saved on one device goes to the game's server with the deck sync,
        // and another device of the player's gets it from there.
        [Fact]
        public void ADeckSyncedFromOneDeviceIsReadOnAnother()
        {
            string id;
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerDeck made = client.Get<PlayerDeckProvider>().CreateNewCustomDeck("CptBrainz");
                // A new deck is named after its hero, numbered.
                Assert.Equal("Captain Brainz #1", made.Name);
                id = made.Id;
                DefaultDeckEditorDeckSaver saver = client.Get<DefaultDeckEditorDeckSaver>();
                saver.SetDeckId(id);
                saver.SaveOverDeck("Brains", new[] { 7, 8, 10 });
                Assert.True(SyncDecks(client));
            }

            using (AppClient other = AppClient.Start(Path.Combine(Folder, "other"), Server))
            {
                Assert.Null(other.Get<PlayerDeckProvider>().FindDeckById(id));
                Assert.True(SyncDecks(other));
                PlayerDeck read = other.Get<PlayerDeckProvider>().FindDeckById(id);
                Assert.Equal("Brains", read.Name);
                Assert.Equal(new[] { 7, 8, 10 }, read.Cards);
            }
        }

        private static bool? SyncDecks(AppClient client)
        {
            bool? synced = null;
            client.Get<SyncDecksSignal>().Dispatch(new SyncRequest(ok => synced = ok) { LevelRequired = SyncLevelRequired.AlwaysTry });
            client.RunUntil(() => synced.HasValue);
            return synced;
        }

        [Fact]
        public void CraftingSpendsSparksAtTheCardsPriceAndAddsTheCopies()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                inventory.Sparks = 600;
                var inspected = new CardInspectionOverlayConfig { ShowCrafting = true, ItemsToBeViewed = new List<InspectionItem> { new InspectionItem(PodVolley) } };
                client.Get<ShowCardInspectionOverlaySignal>().Dispatch(inspected);
                CardInspectionOverlayView view = null;
                client.RunUntil(() => (view = ScreenOpened.View<CardInspectionOverlayView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "CardInspectionOverlay")) != null);
                Assert.NotNull(view);
                ScreenRequest overlay = client.Get<ScreenLoader>().GetTopScreen();
                Assert.Same(inspected, ((CardInspectionOverlayLoadableScreenRequest)overlay.Request).Config);
                // Once the card's panel is up in the centre, the player taps the overlay's Buy button twice, then
                // taps the card, which commits the craft before the overlay is dismissed.
                CardInspectionPanelView card = null;
                client.RunUntil(() => (card = overlay.RootGameObject.GetComponentInChildren<CardInspectionPanelView>()) != null);
                Assert.Same(view.SnapScroller.CenterPanelAttachPoint.transform, card.transform.parent);
                view.BuyButton.TapSignal.Dispatch();
                view.BuyButton.TapSignal.Dispatch();
                card.OnTapped();
                client.RunUntil(() => inventory.Sparks != 600);

                Assert.Equal(2, inventory.Cards[PodVolley]);
                Assert.Equal(100, inventory.Sparks);
                PlayerInventory delta = client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                Assert.Equal(2, delta.Cards[PodVolley]);
                Assert.Equal(-500, delta.Sparks);
                PlayerInventory saved = client.Get<LocalPlayerInventoryPersister>().LoadOrCreate();
                Assert.Equal(2, saved.Cards[PodVolley]);
                Assert.Equal(100, saved.Sparks);
            }
        }

        [Fact]
        public void CraftBeyondTheSparksOrCopiesOwnedChangesNothing()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventory inventory = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                inventory.Sparks = 300;
                inventory.Cards[PodVolley] = 1;
                CraftCardSignal craft = client.Get<CraftCardSignal>();
                var outcomes = new System.Collections.Generic.List<bool>();

                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = PodVolley, amount = 2 }, OnCompletionArgIsSuccess = outcomes.Add });
                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = PodVolley, amount = -2 }, OnCompletionArgIsSuccess = outcomes.Add });
                craft.Dispatch(new CraftCardRequest { Dto = new CraftCardDto { cardId = PodVolley, amount = -1 }, OnCompletionArgIsSuccess = outcomes.Add });

                Assert.Equal(new[] { false, false, true }, outcomes);
                Assert.Equal(0, inventory.Cards[PodVolley]);
                Assert.Equal(350, inventory.Sparks);
            }
        }
    }
}
